/*
 * Turns text keys into display strings for a two-language interface, with Polish and English
 * tables held in two static dictionaries. Each instance keeps only its current language code,
 * which the constructor and SetLanguage reduce to "EN" or "PL". GetString reads that code to pick
 * a table. In English mode it falls back to the Polish table, then to the key itself, so a lookup
 * never comes back empty-handed for a non-null key. Returned strings are raw templates: any {0} or
 * {1} placeholders are left for the caller to fill, for example with string.Format.
 */
using System.Collections.Generic;

namespace BitCheck.Services;

/// <summary>
/// Holds no per-call state besides the language code, so several instances can each use a different
/// language while sharing the same two tables. Nothing here changes a table after type
/// initialization.
/// </summary>
public class LocalizationService
{
  /// <summary>
  /// Starts as "PL", and the constructor overwrites it at once through SetLanguage. Every path that
  /// writes it stores exactly "EN" or "PL", and GetString compares against "EN" with an ordinal
  /// string equality. Writing any other value here directly, such as lowercase "en", would silently
  /// select the Polish table.
  /// </summary>
  private string _currentLanguage = "PL";
  /// <summary>
  /// Exposes the normalized code, so callers always see "EN" or "PL" and never the raw argument
  /// passed to SetLanguage or the constructor. For example, after SetLanguage("en") this returns
  /// "EN", and after SetLanguage("de") it returns "PL".
  /// </summary>
  public string CurrentLanguage => _currentLanguage;

  /// <summary>
  /// This is the primary table and the last fallback for English lookups, so every key the
  /// interface asks for should exist here. Keys are matched by the default ordinal, case-sensitive
  /// comparer, so "ok" does not find "Ok". The collection initializer calls Add for each pair. A
  /// duplicate key would throw during static initialization and make the whole class unusable, not
  /// just that entry. Values with {0}, {1} or {2} are format templates. The DrivesFound_1, _2 and
  /// _5 keys hold separate count-dependent word forms for the caller to choose between.
  /// Settings_RequiresPro keeps its leading space because it is meant to be appended to other text.
  /// </summary>
  private static readonly Dictionary<string, string> PlStrings = new()
    {
        {
            "Ok",
            "OK"
        },
        {
            "Cancel",
            "Anuluj"
        },
        {
            "Close",
            "Zamknij"
        },
        {
            "Later",
            "Później"
        },
        {
            "Save",
            "Zapisz"
        },
        {
            "Open",
            "Otwórz"
        },
        {
            "On",
            "Włączone"
        },
        {
            "Off",
            "Wyłączone"
        },
        {
            "Understood",
            "Rozumiem"
        },
        {
            "Great",
            "Świetnie!"
        },
        {
            "Show",
            "Pokaż"
        },
        {
            "Hide",
            "Ukryj"
        },
        {
            "Notification",
            "Wiadomość od BitCheck"
        },
        {
            "AppTitleSlogan",
            "ochrona kluczy BitLocker"
        },
        {
            "Refresh",
            "Sprawdź ponownie"
        },
        {
            "Help",
            "Pomoc"
        },
        {
            "Settings",
            "Ustawienia"
        },
        {
            "MyAccount",
            "Moje konto"
        },
        {
            "ReportBug",
            "Zgłoś problem"
        },
        {
            "PrivacyPolicy",
            "Polityka prywatności"
        },
        {
            "Coffee",
            "Wesprzyj ☕"
        },
        {
            "YourDrives",
            "Twoje dyski"
        },
        {
            "ScanProgress",
            "Sprawdzam dyski…"
        },
        {
            "LastScan",
            "Ostatnie sprawdzenie: dziś, {0}"
        },
        {
            "DrivesFound_1",
            "{0} dysk"
        },
        {
            "DrivesFound_2",
            "{0} dyski"
        },
        {
            "DrivesFound_5",
            "{0} dysków"
        },
        {
            "NoDrivesFound",
            "Nie znaleziono dysków, które można chronić funkcją BitLocker."
        },
        {
            "MonitoringActive",
            "BitCheck pilnuje Twoich kluczy"
        },
        {
            "Footer_FreeStatus",
            "Wersja bezpłatna – kopie klucza zapisujesz samodzielnie"
        },
        {
            "TT_NoAutoBackup",
            "Automatyczna kopia klucza na koncie online jest dostępna w wersji PRO. Kliknij, aby dowiedzieć się więcej."
        },
        {
            "TT_MonitoringActive",
            "BitCheck działa w tle i automatycznie zapisuje kopie kluczy na Twoim koncie online."
        },
        {
            "TT_Refresh",
            "Sprawdź jeszcze raz stan wszystkich dysków"
        },
        {
            "TT_Help",
            "Wyjaśnienia i pomoc"
        },
        {
            "TT_Settings",
            "Język, uruchamianie z Windows, automatyczne kopie"
        },
        {
            "TT_Account",
            "Licencja i Twoje konto online"
        },
        {
            "TT_Coffee",
            "Wesprzyj rozwój bezpłatnej wersji"
        },
        {
            "TT_ReportBug",
            "Napisz do nas, jeśli coś nie działa"
        },
        {
            "Tray_Open",
            "Otwórz BitCheck"
        },
        {
            "Tray_Exit",
            "Zakończ BitCheck"
        },
        {
            "Tray_CheckNow",
            "Sprawdź teraz"
        },
        {
            "Tray_PauseNotifications",
            "Wstrzymaj powiadomienia na 1 godz."
        },
        {
            "Tray_ProtectDrive",
            "Zabezpiecz klucz dysku {0}"
        },
        {
            "Tray_TipOk",
            "wszystkie klucze zabezpieczone"
        },
        {
            "Tray_TipWarn",
            "zabezpiecz dane na dysku {0}"
        },
        {
            "Tray_TipBusy",
            "trwa szyfrowanie lub czeka na restart"
        },
        {
            "Tray_TipAlert",
            "PILNE: dysk {0} szyfruje się bez klucza"
        },
        {
            "Notify_UrgentTitle",
            "Szyfrowanie bez klucza odzyskiwania"
        },
        {
            "Notify_UrgentBody",
            "Dysk {0}: nie uruchamiaj komputera ponownie, zanim utworzysz klucz."
        },
        {
            "Notify_CreateKey",
            "Utwórz klucz"
        },
        {
            "Notify_RestartBody",
            "Windows sprawdzi sprzęt i zacznie szyfrować."
        },
        {
            "Notify_ActionBody",
            "Bez kopii możesz stracić pliki, gdy Windows poprosi o klucz."
        },
        {
            "Notify_NewDriveTitle",
            "Wykryto nowy dysk {0}"
        },
        {
            "Notify_NewDriveBody",
            "Pliki na nim nie są zaszyfrowane."
        },
        {
            "Notify_Skip",
            "Pomiń"
        },
        {
            "Notify_BackupTitle",
            "Klucz dysku {0} zapisany"
        },
        {
            "Notify_BackupBody",
            "Kopia jest na Twoim koncie online. Nic więcej nie musisz robić."
        },
        {
            "Notify_UpdateAction",
            "Aktualizuj"
        },
        {
            "SetNotify_Header",
            "POWIADOMIENIA PRZY ZEGARZE"
        },
        {
            "Settings_SectionProtection",
            "OCHRONA"
        },
        {
            "Chip_Waiting",
            "Czeka na restart"
        },
        {
            "Card_StatusUnknown",
            "Nie można sprawdzić"
        },
        {
            "Card_MsgUnknown",
            "Windows nie podał stanu BitLockera dla tego dysku. BitCheck nie pokazuje niepewnych informacji."
        },
        {
            "Hero_UnknownTitle",
            "Nie mogę sprawdzić szyfrowania dysku {0}"
        },
        {
            "Hero_UnknownSub",
            "Windows nie podał stanu BitLockera, więc nie pokazuję zgadywanego wyniku. Sprawdź ponownie – jeśli to się powtarza, zgłoś problem."
        },
        {
            "Hero_NotAdminTitle",
            "BitCheck działa bez uprawnień administratora"
        },
        {
            "Hero_NotAdminSub",
            "Bez nich Windows ukrywa stan szyfrowania i klucze, więc BitCheck niczego nie pokazuje. Uruchom go jako administrator i potwierdź monit Kontroli konta użytkownika."
        },
        {
            "Hero_NotAdminAction",
            "Uruchom jako administrator"
        },
        {
            "Copies_HintFree",
            "Dane zabezpieczysz przyciskiem „Zabezpiecz swoje dane”."
        },
        {
            "Details_PanelTitle",
            "Szczegóły dysku {0}"
        },
        {
            "Details_Unlock",
            "Odblokowanie"
        },
        {
            "Details_LastCopy",
            "Ostatnia kopia klucza"
        },
        {
            "Details_Never",
            "brak"
        },
        {
            "Details_NoKey",
            "Brak klucza odzyskiwania"
        },
        {
            "Tools_Title",
            "Narzędzia"
        },
        {
            "Tools_ShowKey",
            "Pokaż klucz odzyskiwania"
        },
        {
            "Tools_Details",
            "Szczegóły techniczne dysku"
        },
        {
            "Tools_CheckDrives",
            "Sprawdź dyski i pendrive’y"
        },
        {
            "Bg_TitleFree",
            "Ochrona komputera"
        },
        {
            "Bg_EncryptedCount",
            "Zaszyfrowane dyski: {0} z {1}"
        },
        {
            "Bg_CheckOnOpen",
            "Start razem z Windows: wyłączony"
        },
        {
            "Bg_Tpm",
            "Moduł TPM {0}"
        },
        {
            "Bg_ProHint",
            "PRO: kopie same, praca w tle"
        },
        {
            "Update_StoreHint",
            "Wersja ze Sklepu Microsoft aktualizuje się przez Sklep – przycisk otworzy stronę BitCheck w Sklepie."
        },
        {
            "Update_RemindTomorrow",
            "Przypomnij jutro"
        },
        {
            "License_NoKeyHint",
            "Nie masz klucza? Przyjdzie e-mailem po płatności."
        },
        {
            "License_NowActive",
            "Już teraz:"
        },
        {
            "License_Active1",
            "Klucze trafiają na Twoje konto online"
        },
        {
            "License_Active2",
            "BitCheck uruchamia się razem z Windows"
        },
        {
            "License_Active3",
            "Ikona przy zegarze pokazuje stan ochrony"
        },
        {
            "License_PanelHint",
            "Klucze zobaczysz też na keyaccount.example/panel – zaloguj się tym samym e-mailem."
        },
        {
            "Encrypt_Step1",
            "BitCheck utworzy klucz odzyskiwania."
        },
        {
            "Encrypt_Step2",
            "Od razu zapiszesz jego kopię – nie pomijaj tego kroku."
        },
        {
            "Encrypt_Step3",
            "Dysk systemowy: szyfrowanie ruszy po ponownym uruchomieniu komputera."
        },
        {
            "Encrypt_RestartWarning",
            "Użyj „Uruchom ponownie”, nie „Zamknij system” – Windows musi wykonać test sprzętowy."
        },
        {
            "Settings_SectionOther",
            "INNE"
        },
        {
            "Settings_ProHint",
            "Opcje z odznaką PRO włączysz po przejściu na PRO."
        },
        {
            "SetNotify_Action",
            "Gdy klucz wymaga działania"
        },
        {
            "SetNotify_ActionHint",
            "Brak kopii klucza (pilne powiadomienia są zawsze włączone)"
        },
        {
            "SetNotify_Restart",
            "Gdy potrzebny jest restart"
        },
        {
            "SetNotify_Saved",
            "Potwierdzenia zapisu kopii i nowe dyski"
        },
        {
            "SetNotify_Updates",
            "Nowe wersje i wiadomości od BitCheck"
        },
        {
            "Hero_ScanningTitle",
            "Sprawdzam Twoje dyski…"
        },
        {
            "Hero_ScanningSubtitle",
            "To potrwa tylko chwilę."
        },
        {
            "Hero_Summary",
            "Dyski: {0} · zaszyfrowane: {1} · z zapisanym kluczem: {2}"
        },
        {
            "Hero_SafeTitle",
            "Wszystko w porządku"
        },
        {
            "Hero_SafeSubtitleFree",
            "Klucze odzyskiwania wszystkich zaszyfrowanych dysków są zapisane. Trzymaj plik lub wydruk w bezpiecznym miejscu poza komputerem."
        },
        {
            "Hero_SafeSubtitlePro",
            "Klucze odzyskiwania są bezpiecznie zapisane na Twoim koncie online. BitCheck pilnuje ich za Ciebie – nie musisz nic robić."
        },
        {
            "Hero_NeedsBackupTitle1",
            "Zapisz klucz odzyskiwania dysku {0}"
        },
        {
            "Hero_NeedsBackupTitleN",
            "Zapisz klucze odzyskiwania dysków {0}"
        },
        {
            "Hero_NeedsBackupSubtitle",
            "Dysk jest zaszyfrowany. Jeśli Windows kiedyś poprosi o klucz – np. po aktualizacji lub naprawie komputera – bez niego stracisz dostęp do swoich plików. Zapisanie zajmie minutę."
        },
        {
            "Hero_NeedsBackupAction",
            "Zapisz klucz teraz"
        },
        {
            "Hero_CriticalTitle",
            "Pilne: dysk {0} nie ma klucza odzyskiwania"
        },
        {
            "Hero_CriticalSubtitle",
            "Trwa szyfrowanie, a klucz awaryjny nie istnieje. Utwórz go teraz, zanim uruchomisz komputer ponownie."
        },
        {
            "Hero_CriticalAction",
            "Utwórz i zapisz klucz"
        },
        {
            "Hero_NotEncryptedTitle",
            "Twoje dyski nie są zaszyfrowane"
        },
        {
            "Hero_NotEncryptedSubtitle",
            "Szyfrowanie BitLocker chroni Twoje pliki, gdy laptop zostanie zgubiony lub skradziony. Możesz je włączyć przy wybranym dysku poniżej."
        },
        {
            "Hero_NotEncryptedAction",
            "Czy potrzebuję szyfrowania?"
        },
        {
            "Hero_InProgressTitle",
            "Trwa zmiana szyfrowania"
        },
        {
            "Hero_InProgressSubtitle",
            "Możesz normalnie korzystać z komputera. BitCheck pokaże postęp poniżej."
        },
        {
            "Hero_NoDrivesTitle",
            "Nie znaleziono dysków"
        },
        {
            "Hero_NoDrivesSubtitle",
            "BitCheck nie widzi dysków obsługujących BitLocker. Spróbuj sprawdzić ponownie."
        },
        {
            "Hero_ErrorTitle",
            "Nie udało się sprawdzić dysków"
        },
        {
            "Hero_ErrorSubtitle",
            "Spróbuj ponownie. Jeśli problem wróci, kliknij „Zgłoś problem” na dole okna."
        },
        {
            "Hero_Explain",
            "Co to jest klucz odzyskiwania?"
        },
        {
            "Hero2_KickerAction",
            "WYMAGA DZIAŁANIA"
        },
        {
            "Hero2_KickerUrgent",
            "PILNE"
        },
        {
            "Hero2_KickerChanges",
            "TRWAJĄ ZMIANY"
        },
        {
            "Hero2_KickerSafe",
            "WSZYSTKO W PORZĄDKU"
        },
        {
            "Hero2_NeedsBackupTitle1",
            "Zabezpiecz dane na dysku {0}"
        },
        {
            "Hero2_NeedsBackupTitleN",
            "Zabezpiecz dane na dyskach {0}"
        },
        {
            "Hero2_NeedsBackupSub",
            "Klucz jest tylko na tym komputerze. Bez kopii możesz stracić pliki."
        },
        {
            "Hero2_SafeTitle",
            "Twoje dyski są chronione"
        },
        {
            "Hero2_SafeSubFree",
            "Masz zapisaną kopię klucza. Trzymaj ją poza komputerem."
        },
        {
            "Hero2_SafeSubPro",
            "Klucze mają kopię na koncie online. BitCheck pilnuje zmian w tle."
        },
        {
            "Hero2_SafeSubUltra",
            "Każdy klucz ma kopię na koncie online i na e-mailu."
        },
        {
            "Hero2_RestartTitle",
            "Uruchom ponownie, aby zaszyfrować dysk {0}"
        },
        {
            "Hero2_RestartSub",
            "Windows sprawdzi sprzęt przy restarcie i zacznie szyfrować. Użyj „Uruchom ponownie”, nie „Zamknij system”."
        },
        {
            "Hero2_RestartAction",
            "Uruchom ponownie"
        },
        {
            "Hero2_Later",
            "Później"
        },
        {
            "Hero2_RestartConfirmTitle",
            "Uruchomić komputer ponownie?"
        },
        {
            "Hero2_RestartConfirmBody",
            "Zapisz otwarte pliki. Komputer uruchomi się ponownie, a Windows wykona test sprzętowy i zacznie szyfrowanie."
        },
        {
            "Hero2_NotEncTitle",
            "Twoje pliki nie są zaszyfrowane"
        },
        {
            "Hero2_NotEncSub",
            "Po kradzieży laptopa każdy może odczytać dysk. BitLocker to wbudowana ochrona Windows."
        },
        {
            "Hero2_NotEncAction",
            "Włącz szyfrowanie dysku {0}"
        },
        {
            "Hero2_NotEncLink",
            "Czy potrzebuję szyfrowania?"
        },
        {
            "Chip_Encrypted",
            "Zaszyfrowany"
        },
        {
            "Chip_NotEncrypted",
            "Niezaszyfrowany"
        },
        {
            "Chip_Encrypting",
            "Szyfrowanie {0}%"
        },
        {
            "Chip_ProtOn",
            "Ochrona włączona"
        },
        {
            "Chip_ProtOff",
            "Ochrona wstrzymana"
        },
        {
            "Chip_KeyCopy",
            "Kopia klucza zapisana"
        },
        {
            "Chip_NoKeyCopy",
            "Brak kopii klucza"
        },
        {
            "Chip_NoKey",
            "Brak klucza"
        },
        {
            "QS_Title",
            "Gdzie zapisać kopię klucza?"
        },
        {
            "QS_Hint",
            "Najlepiej poza tym komputerem"
        },
        {
            "QS_Cloud",
            "Konto online"
        },
        {
            "QS_CloudDesc",
            "Z telefonu, gdy komputer poprosi o klucz."
        },
        {
            "QS_Email",
            "E-mail"
        },
        {
            "QS_EmailDesc",
            "Kopia w Twojej skrzynce pocztowej."
        },
        {
            "QS_Usb",
            "Pendrive"
        },
        {
            "QS_UsbDesc",
            "Plik z kluczem i instrukcją."
        },
        {
            "QS_Print",
            "Wydruk"
        },
        {
            "QS_PrintDesc",
            "Kartka do schowania z dokumentami."
        },
        {
            "QS_Recommended",
            "POLECANE"
        },
        {
            "Side_Benefit1",
            "Kopia na koncie online – sama"
        },
        {
            "Side_Benefit2",
            "Działa w tle od startu Windows"
        },
        {
            "Side_Benefit3",
            "Kopia klucza e-mailem"
        },
        {
            "Side_Benefit4",
            "Nowe klucze zapisywane od razu"
        },
        {
            "Side_Benefit5",
            "Powiadomienia przy zegarze"
        },
        {
            "Side_PricePer",
            "za rok · mniej niż 9 zł/mies."
        },
        {
            "Side_Compare",
            "Porównaj FREE i PRO"
        },
        {
            "Copies_Title",
            "Kopie kluczy"
        },
        {
            "Copies_Cloud",
            "Konto online"
        },
        {
            "Copies_Email",
            "E-mail"
        },
        {
            "Copies_Offline",
            "Pendrive lub wydruk"
        },
        {
            "Copies_Save",
            "Zapisz"
        },
        {
            "Copies_HintPro",
            "Druga kopia offline (pendrive lub wydruk) chroni nawet bez internetu."
        },
        {
            "Copies_UltraKicker",
            "ULTRA · AUTOMATYCZNIE"
        },
        {
            "Copies_HintUltra",
            "Po każdej zmianie klucza nowa kopia trafia sama na konto i e-mail."
        },
        {
            "Bg_Title",
            "Praca w tle"
        },
        {
            "Bg_Monitoring",
            "Monitorowanie aktywne"
        },
        {
            "Bg_Startup",
            "Start razem z Windows"
        },
        {
            "Bg_StartupOff",
            "Start z Windows wyłączony"
        },
        {
            "Bg_License",
            "Licencja {0} aktywna"
        },
        {
            "Footer_Checked",
            "· sprawdzono dziś, {0}"
        },
        {
            "Drives_Summary",
            "Dyski: {0} · z kopią klucza: {1}"
        },
        {
            "Explain_Key_Title",
            "Co to jest klucz odzyskiwania?"
        },
        {
            "Explain_Key_P1",
            "To 48 cyfr, które odblokowują zaszyfrowany dysk, gdy Windows nie może zrobić tego sam."
        },
        {
            "Explain_Key_P2",
            "Windows poprosi o niego np. po aktualizacji BIOS, naprawie lub wymianie części komputera, albo gdy przełożysz dysk do innego komputera."
        },
        {
            "Explain_Key_P3",
            "Bez klucza nikt – nawet serwis ani Microsoft – nie odzyska Twoich plików. Dlatego warto mieć jego kopię poza komputerem."
        },
        {
            "Explain_Enc_Title",
            "Czy potrzebuję szyfrowania?"
        },
        {
            "Explain_Enc_P1",
            "Szyfrowanie sprawia, że po zgubieniu lub kradzieży laptopa nikt nie odczyta Twoich plików, zdjęć ani dokumentów."
        },
        {
            "Explain_Enc_P2",
            "Na co dzień nic się nie zmienia – logujesz się do Windows jak zwykle."
        },
        {
            "Explain_Enc_P3",
            "Ważne: po włączeniu szyfrowania zapisz klucz odzyskiwania. BitCheck przypomni Ci o tym."
        },
        {
            "Explain_MoreOnline",
            "Więcej na drivekeys.example"
        },
        {
            "Help_Online",
            "Pomoc na stronie drivekeys.example"
        },
        {
            "Welcome_Title",
            "Witaj w BitCheck"
        },
        {
            "Welcome_Intro",
            "BitCheck dba o to, żebyś nigdy nie stracił dostępu do swoich plików."
        },
        {
            "Welcome_Step1",
            "Sprawdza, które dyski są zaszyfrowane funkcją BitLocker."
        },
        {
            "Welcome_Step2",
            "Pokazuje ich klucz odzyskiwania – 48 cyfr, o które Windows może kiedyś poprosić."
        },
        {
            "Welcome_Step3",
            "Pomaga zapisać klucz poza komputerem: na pendrive, na wydruku lub na Twoim koncie online (PRO)."
        },
        {
            "Welcome_Start",
            "Zaczynamy"
        },
        {
            "Card_Title",
            "Dysk {0}"
        },
        {
            "Card_KindSystem",
            "Dysk systemowy (Windows)"
        },
        {
            "Card_KindInternal",
            "Dysk wewnętrzny"
        },
        {
            "Card_KindRemovable",
            "Pendrive / dysk USB"
        },
        {
            "Card_StatusProtected",
            "Chroniony"
        },
        {
            "Card_StatusNeedsBackup",
            "Niezabezpieczony"
        },
        {
            "Card_StatusCritical",
            "Pilne"
        },
        {
            "Card_StatusNotEncrypted",
            "Nie szyfrowany"
        },
        {
            "Card_StatusEncrypting",
            "Szyfrowanie {0}%"
        },
        {
            "Card_StatusDecrypting",
            "Wyłączanie {0}%"
        },
        {
            "Card_StatusWaiting",
            "Czeka na restart"
        },
        {
            "Card_MsgProtectedFile",
            "Dysk jest zaszyfrowany, a jego klucz odzyskiwania masz zapisany. Przechowuj plik lub wydruk poza tym komputerem."
        },
        {
            "Card_MsgProtectedCloud",
            "Dysk jest zaszyfrowany, a jego klucz odzyskiwania jest bezpiecznie zapisany na Twoim koncie online BitCheck."
        },
        {
            "Card_LastBackup",
            "Ostatnia kopia: {0}."
        },
        {
            "Card_MsgNeedsBackup",
            "Dysk jest zaszyfrowany, ale nie masz kopii klucza. Jeśli Windows o niego poprosi, bez klucza stracisz dostęp do plików."
        },
        {
            "Card_MsgCritical",
            "Trwa szyfrowanie, a dysk nie ma klucza odzyskiwania. Utwórz go teraz, zanim uruchomisz komputer ponownie."
        },
        {
            "Card_MsgNotEncrypted",
            "Pliki na tym dysku nie są szyfrowane. Jeśli komputer zostanie zgubiony lub skradziony, ktoś może je odczytać."
        },
        {
            "Card_MsgNotEncryptedRemovable",
            "Ten nośnik nie jest zaszyfrowany. Każdy, kto go znajdzie, może odczytać zapisane na nim pliki."
        },
        {
            "Card_MsgEncrypting",
            "Trwa szyfrowanie dysku. Możesz normalnie korzystać z komputera."
        },
        {
            "Card_MsgDecrypting",
            "Trwa wyłączanie szyfrowania. Możesz normalnie korzystać z komputera."
        },
        {
            "Card_MsgWaiting",
            "Szyfrowanie zostanie dokończone po ponownym uruchomieniu komputera."
        },
        {
            "Card_ProgressText",
            "Ukończono {0}%"
        },
        {
            "Card_KeyLabel",
            "Klucz odzyskiwania"
        },
        {
            "Card_KeyLabelWithId",
            "Klucz odzyskiwania · identyfikator {0}"
        },
        {
            "Card_Copy",
            "Kopiuj"
        },
        {
            "Card_ActionSave",
            "Zapisz klucz do pliku"
        },
        {
            "Card_ActionCreateKey",
            "Utwórz klucz teraz"
        },
        {
            "Card_ActionEncrypt",
            "Włącz szyfrowanie"
        },
        {
            "Card_Print",
            "Drukuj"
        },
        {
            "Card_Email",
            "Wyślij e-mailem"
        },
        {
            "Card_Cloud",
            "Zapisz na koncie online"
        },
        {
            "Card_MenuDetails",
            "Szczegóły techniczne"
        },
        {
            "Card_MenuDecrypt",
            "Wyłącz szyfrowanie…"
        },
        {
            "Card_ActionProtect",
            "Zabezpiecz swoje dane"
        },
        {
            "Card_MenuShowKey",
            "Pokaż klucz odzyskiwania"
        },
        {
            "Protect_Title",
            "Zabezpiecz klucz dysku {0}"
        },
        {
            "Protect_Intro",
            "Gdzie chcesz przechować kopię klucza? Wybierz jedno miejsce – możesz dodać kolejne później."
        },
        {
            "Protect_UsbTitle",
            "Na pendrive lub innym dysku"
        },
        {
            "Protect_UsbDesc",
            "Plik z kluczem i instrukcją. Najlepiej na pendrive schowanym w bezpiecznym miejscu."
        },
        {
            "Protect_PrintTitle",
            "Na papierze"
        },
        {
            "Protect_PrintDesc",
            "Wydrukuj kartkę z kluczem i schowaj ją z ważnymi dokumentami."
        },
        {
            "Protect_CloudTitle",
            "Na swoim koncie online"
        },
        {
            "Protect_CloudDesc",
            "Kopia klucza na Twoim koncie BitCheck (keyaccount.example) – dostępna z telefonu i każdego komputera."
        },
        {
            "Protect_EmailTitle",
            "E-mailem"
        },
        {
            "Protect_EmailDesc",
            "Wyślemy kopię klucza na Twoją skrzynkę pocztową."
        },
        {
            "Protect_Recommended",
            "Polecane"
        },
        {
            "Protect_RecommendedWhy",
            "Kopia poza komputerem – nie zginie razem z pendrive’em ani kartką."
        },
        {
            "ShowKey_Title",
            "Klucz odzyskiwania dysku {0}"
        },
        {
            "ShowKey_Note",
            "Nie pokazuj go nikomu. Kto ma ten klucz, może odblokować dysk."
        },
        {
            "TT_Copy",
            "Skopiuj klucz do schowka (zostanie wyczyszczony po 30 s)"
        },
        {
            "TT_Export",
            "Zapisz klucz w pliku – najlepiej na pendrive"
        },
        {
            "TT_Print",
            "Wydrukuj kartkę z kluczem i instrukcją"
        },
        {
            "TT_Cloud",
            "Zapisz kopię klucza na swoim koncie online (keyaccount.example)"
        },
        {
            "TT_Email",
            "Wyślij kopię klucza na swój adres e-mail"
        },
        {
            "TT_CreateKey",
            "Utwórz klucz awaryjny dla szyfrowanego dysku"
        },
        {
            "TT_Encrypt",
            "Włącz szyfrowanie BitLocker dla tego dysku"
        },
        {
            "TT_More",
            "Więcej opcji"
        },
        {
            "TT_ProFeature",
            "Dostępne w wersji PRO"
        },
        {
            "Details_Title",
            "Szczegóły dysku {0}"
        },
        {
            "Details_Drive",
            "Dysk"
        },
        {
            "Details_Size",
            "Pojemność"
        },
        {
            "Details_Method",
            "Metoda szyfrowania"
        },
        {
            "Details_Protection",
            "Ochrona BitLocker"
        },
        {
            "Details_ProtectionOn",
            "Włączona"
        },
        {
            "Details_ProtectionOff",
            "Wstrzymana / wyłączona"
        },
        {
            "Details_Conversion",
            "Stan"
        },
        {
            "Details_KeyId",
            "Identyfikator klucza"
        },
        {
            "ExportWarningTitle",
            "Gdzie zapisać klucz?"
        },
        {
            "ExportWarningMessage",
            "Zapisz klucz na pendrive lub innym dysku – nie na dysku, który on odblokowuje. Jeśli ten dysk się zablokuje, plik zapisany na nim będzie niedostępny."
        },
        {
            "Export_ChooseLocation",
            "Wybierz miejsce"
        },
        {
            "Export_DialogTitle",
            "Zapisz klucz odzyskiwania dysku {0}"
        },
        {
            "Export_DefaultFileName",
            "Klucz BitLocker {0} - {1}.html"
        },
        {
            "Export_FilterHtml",
            "Strona z instrukcją"
        },
        {
            "Export_FilterTxt",
            "Plik tekstowy"
        },
        {
            "ExportSameDriveTitle",
            "Wybierz inny dysk"
        },
        {
            "ExportSameDriveError",
            "Nie można zapisać klucza na dysku, który on odblokowuje. Podłącz pendrive albo wybierz inny dysk."
        },
        {
            "Export_ErrorTitle",
            "Nie udało się zapisać pliku"
        },
        {
            "Export_ErrorMessage",
            "Spróbuj zapisać w innym miejscu (np. na pendrive).\n\nSzczegóły: {0}"
        },
        {
            "ToastExportSuccess",
            "Klucz zapisany: {0}"
        },
        {
            "ToastKeyCopied",
            "Klucz skopiowany. Schowek zostanie wyczyszczony za 30 sekund."
        },
        {
            "Print_ConfirmTitle",
            "Czy udało się wydrukować?"
        },
        {
            "Print_ConfirmMessage",
            "W przeglądarce otworzyła się kartka z kluczem i instrukcją. Wydrukuj ją i schowaj w bezpiecznym miejscu (np. z dokumentami)."
        },
        {
            "Print_ConfirmYes",
            "Tak, mam wydruk"
        },
        {
            "Print_ConfirmNo",
            "Jeszcze nie"
        },
        {
            "Print_Thanks",
            "Świetnie! Klucz jest zabezpieczony na papierze."
        },
        {
            "Print_Error",
            "Nie udało się przygotować wydruku."
        },
        {
            "Email_Title",
            "Wyślij klucz e-mailem"
        },
        {
            "Email_Intro",
            "Wyślemy kopię klucza odzyskiwania na podany adres. Wybierz skrzynkę, do której masz dostęp także z telefonu."
        },
        {
            "Email_Header",
            "Adres e-mail"
        },
        {
            "Email_Placeholder",
            "np. jan.kowalski@gmail.com"
        },
        {
            "Email_Send",
            "Wyślij"
        },
        {
            "Toast_EmailSent",
            "Kopia klucza wysłana na adres {0}."
        },
        {
            "Toast_EmailError",
            "Nie udało się wysłać e-maila: {0}"
        },
        {
            "Toast_EmailInvalid",
            "Podaj poprawny adres e-mail."
        },
        {
            "Toast_EmailUltraOnly",
            "Automatyczna wysyłka e-mailem jest dostępna w wersji ULTRA."
        },
        {
            "CloudBackupProgress",
            "Zapisuję kopię klucza na Twoim koncie online…"
        },
        {
            "CloudBackupSuccess",
            "Kopia klucza zapisana na Twoim koncie online."
        },
        {
            "CloudBackupError",
            "Nie udało się zapisać kopii na koncie online. Sprawdź połączenie z internetem i spróbuj ponownie."
        },
        {
            "Toast_CloudAuto",
            "Kopia klucza dysku {0} zapisana automatycznie na Twoim koncie online."
        },
        {
            "Toast_CloudAutoError",
            "Nie udało się automatycznie zapisać klucza dysku {0}. Spróbujemy ponownie."
        },
        {
            "Toast_DriveEncrypted",
            "Dysk {0} został zaszyfrowany. Zapisz teraz jego klucz odzyskiwania."
        },
        {
            "Toast_NoKey",
            "Dysk {0} nie ma jeszcze klucza odzyskiwania."
        },
        {
            "Toast_KeyCreated",
            "Utworzono klucz odzyskiwania dla dysku {0}. Zapisz go teraz."
        },
        {
            "Toast_KeyCreateError",
            "Nie udało się utworzyć klucza dla dysku {0}: {1}"
        },
        {
            "Toast_RefreshDone",
            "Stan dysków sprawdzony."
        },
        {
            "Encrypt_Title",
            "Włączyć szyfrowanie?"
        },
        {
            "Encrypt_Body",
            "BitLocker zaszyfruje dysk {0}. Możesz w tym czasie normalnie pracować – szyfrowanie działa w tle."
        },
        {
            "Encrypt_Note",
            "Po rozpoczęciu BitCheck poprosi Cię o zapisanie klucza odzyskiwania. Nie pomijaj tego kroku."
        },
        {
            "Encrypt_Confirm",
            "Włącz szyfrowanie"
        },
        {
            "Encrypt_Starting",
            "Uruchamiam szyfrowanie dysku {0}…"
        },
        {
            "Encrypt_Started",
            "Szyfrowanie dysku {0} rozpoczęte."
        },
        {
            "Encrypt_Error",
            "Nie udało się włączyć szyfrowania: {0}"
        },
        {
            "Decrypt_Title",
            "Wyłączyć szyfrowanie?"
        },
        {
            "Decrypt_Body",
            "Pliki na dysku {0} przestaną być chronione. Jeśli komputer zostanie zgubiony lub skradziony, ktoś będzie mógł je odczytać. Operacja potrwa od kilku minut do kilku godzin."
        },
        {
            "Decrypt_Confirm",
            "Wyłącz szyfrowanie"
        },
        {
            "Decrypt_Starting",
            "Wyłączam szyfrowanie dysku {0}…"
        },
        {
            "Decrypt_Started",
            "Rozpoczęto wyłączanie szyfrowania dysku {0}."
        },
        {
            "Decrypt_Error",
            "Nie udało się wyłączyć szyfrowania: {0}"
        },
        {
            "Settings_Title",
            "Ustawienia"
        },
        {
            "Settings_Language",
            "Język"
        },
        {
            "Settings_CloudBackup",
            "Automatyczna kopia kluczy na koncie online"
        },
        {
            "Settings_CloudBackupDesc",
            "Po każdej zmianie BitCheck zapisze klucz na Twoim koncie online (keyaccount.example)."
        },
        {
            "Settings_RunAtStartup",
            "Uruchamiaj razem z Windows"
        },
        {
            "Settings_RunAtStartupDesc",
            "BitCheck będzie działał w tle i od razu zauważy zmiany."
        },
        {
            "Settings_AutoUpdate",
            "Informuj o nowych wersjach"
        },
        {
            "Settings_AppLogs",
            "Zapisuj dziennik programu"
        },
        {
            "Settings_AppLogsDesc",
            "Pomaga nam naprawić błędy. Nie zawiera kluczy ani haseł."
        },
        {
            "Settings_OpenLogs",
            "Otwórz dziennik programu"
        },
        {
            "Settings_RequiresPro",
            " (PRO)"
        },
        {
            "ToastSettingsSaved",
            "Ustawienia zapisane."
        },
        {
            "Account_Status",
            "Licencja {0} · {1}"
        },
        {
            "Account_Panel",
            "Moje konto online (keyaccount.example)"
        },
        {
            "Account_Buy",
            "Kup wersję PRO"
        },
        {
            "Account_Activate",
            "Mam już klucz licencji"
        },
        {
            "Account_Deactivate",
            "Dezaktywuj licencję na tym komputerze"
        },
        {
            "Account_DeactivateConfirm",
            "BitCheck wróci do wersji bezpłatnej na tym komputerze. Licencję możesz potem aktywować na innym komputerze."
        },
        {
            "License_Title",
            "Aktywuj licencję"
        },
        {
            "License_Instruction",
            "Wpisz adres e-mail użyty przy zakupie i klucz licencji z wiadomości, którą od nas dostałeś."
        },
        {
            "License_EmailLabel",
            "E-mail"
        },
        {
            "License_EmailPlaceholder",
            "np. jan.kowalski@gmail.com"
        },
        {
            "License_KeyLabel",
            "Klucz licencji"
        },
        {
            "License_KeyPlaceholder",
            "BC-PRO-XXXX-XXXX-XXXX"
        },
        {
            "License_Activate",
            "Aktywuj"
        },
        {
            "License_ErrorEmpty",
            "Podaj e-mail i klucz licencji."
        },
        {
            "License_Connecting",
            "Łączę z serwerem licencji…"
        },
        {
            "License_Error",
            "Nie udało się aktywować licencji: {0}"
        },
        {
            "License_ErrorGeneric",
            "sprawdź klucz i połączenie z internetem"
        },
        {
            "License_SuccessTitle",
            "Licencja aktywna"
        },
        {
            "License_SuccessMessage",
            "Dziękujemy! Od teraz BitCheck sam zapisuje kopie kluczy na Twoim koncie online i działa w tle."
        },
        {
            "License_Deactivated",
            "Licencja została dezaktywowana na tym komputerze."
        },
        {
            "Toast_LicenseBlocked",
            "Licencja została zablokowana: {0}"
        },
        {
            "Toast_LicenseDeactivated",
            "Licencja wygasła lub nie jest już aktywna. BitCheck działa w wersji bezpłatnej."
        },
        {
            "UpsellTitlePro",
            "Niech BitCheck pilnuje kluczy za Ciebie"
        },
        {
            "UpsellSubtitlePro",
            "Wersja PRO sama zapisuje klucze i powiadamia, gdy coś się zmieni."
        },
        {
            "Upsell_Benefit1",
            "Automatyczna kopia klucza na Twoim koncie online – dostępna z telefonu i każdego komputera"
        },
        {
            "Upsell_Benefit2",
            "Działa w tle i od razu zauważa nowe lub zmienione dyski"
        },
        {
            "Upsell_Benefit3",
            "Wysyłka klucza e-mailem jednym kliknięciem"
        },
        {
            "Upsell_Price",
            "99 zł/rok · ok. 27 gr dziennie · anulujesz, kiedy chcesz"
        },
        {
            "Upsell_Cta",
            "Włącz ochronę PRO"
        },
        {
            "Upsell_Compare",
            "Porównaj wersje"
        },
        {
            "BuyPro",
            "Włącz ochronę PRO"
        },
        {
            "UpsellTitleUltra",
            "Najwyższy poziom ochrony – ULTRA"
        },
        {
            "UpsellSubtitleUltra",
            "Dla tych, którzy chcą mieć kopię klucza w kilku miejscach naraz."
        },
        {
            "UpsellUltra_Benefit1",
            "Automatyczna wysyłka klucza na e-mail po każdej zmianie"
        },
        {
            "UpsellUltra_Benefit2",
            "Kopia na koncie online, na e-mailu i w pliku – bez pamiętania o czymkolwiek"
        },
        {
            "UpsellUltra_Benefit3",
            "Wszystkie funkcje PRO"
        },
        {
            "UpsellUltra_Price",
            "Szczegóły na Twoim koncie online"
        },
        {
            "BuyUltra",
            "Przejdź na ULTRA"
        },
        {
            "UpsellC_Title",
            "Ochrona, o której nie musisz pamiętać"
        },
        {
            "UpsellC_Sub",
            "FREE pokazuje stan dysków. PRO sam dba o kopię kluczy."
        },
        {
            "UpsellC_Feature",
            "Funkcja"
        },
        {
            "UpsellC_Row1",
            "Stan szyfrowania dysków"
        },
        {
            "UpsellC_Row2",
            "Klucz do pliku i na wydruk"
        },
        {
            "UpsellC_Row3",
            "Kopia na koncie online"
        },
        {
            "UpsellC_Row4",
            "Działanie w tle, start z Windows"
        },
        {
            "UpsellC_Row5",
            "Kopia klucza e-mailem"
        },
        {
            "UpsellC_Row6",
            "Automatyczna kopia nowych kluczy"
        },
        {
            "UpsellC_Price",
            "99 zł"
        },
        {
            "UpsellC_PricePer",
            "za rok · mniej niż 9 zł miesięcznie"
        },
        {
            "UpsellC_Cta",
            "Przejdź na PRO"
        },
        {
            "UpsellC_Stay",
            "Zostaję przy FREE"
        },
        {
            "UpsellC_CtaUltra",
            "Przejdź na ULTRA"
        },
        {
            "UpsellC_RowAutoMail",
            "Klucz e-mailem sam po każdej zmianie"
        },
        {
            "UpsellC_RowDevices",
            "Komputery na licencji"
        },
        {
            "UpsellC_RowPrice",
            "Cena za rok"
        },
        {
            "UpsellC_PriceFree",
            "0 zł"
        },
        {
            "UpsellC_PriceUltra",
            "249 zł"
        },
        {
            "UpsellDialog_Title",
            "Automatyczna ochrona kluczy"
        },
        {
            "UpsellDialog_Body",
            "W wersji PRO BitCheck sam zabezpiecza klucze odzyskiwania. Nie musisz o niczym pamiętać."
        },
        {
            "Compare_Title",
            "Porównanie wersji"
        },
        {
            "Compare_Feature",
            "Funkcja"
        },
        {
            "Feature_Detection",
            "Sprawdzanie szyfrowania dysków"
        },
        {
            "Feature_Export",
            "Zapis klucza do pliku"
        },
        {
            "Feature_Print",
            "Wydruk klucza z instrukcją"
        },
        {
            "Feature_Cloud",
            "Automatyczna kopia na koncie online"
        },
        {
            "Feature_Panel",
            "Dostęp do kluczy przez przeglądarkę"
        },
        {
            "Feature_Monitoring",
            "Działanie w tle 24/7"
        },
        {
            "Feature_AutoUpdate",
            "Powiadomienia o aktualizacjach"
        },
        {
            "Feature_Email",
            "Wysyłka klucza e-mailem"
        },
        {
            "Feature_EmailAuto",
            "Automatyczna wysyłka e-mailem"
        },
        {
            "Buy_Title",
            "Zakup wersji PRO"
        },
        {
            "Buy_EmailIntro",
            "Na ten adres wyślemy klucz licencji i potwierdzenie zakupu."
        },
        {
            "Buy_EmailHeader",
            "Twój e-mail"
        },
        {
            "Buy_EmailPlaceholder",
            "np. jan.kowalski@gmail.com"
        },
        {
            "Buy_Continue",
            "Przejdź do płatności"
        },
        {
            "Buy_ErrorTitle",
            "Nie udało się rozpocząć płatności"
        },
        {
            "Buy_ErrorBody",
            "Spróbuj ponownie za chwilę.\n\nSzczegóły: {0}"
        },
        {
            "Buy_Opened",
            "Strona bezpiecznej płatności (Stripe) otworzyła się w przeglądarce."
        },
        {
            "Buy_KeyWillArrive",
            "Po zapłacie klucz licencji przyjdzie na adres {0}."
        },
        {
            "Buy_PasteKey",
            "Wklej tutaj klucz z e-maila"
        },
        {
            "Buy_ActivateTitle",
            "Aktywacja wersji PRO"
        },
        {
            "Buy_NoKey",
            "Wklej klucz licencji z e-maila."
        },
        {
            "Buy_ActivateLater",
            "Gdy dostaniesz e-mail z kluczem, wybierz „Moje konto” → „Mam już klucz licencji”."
        },
        {
            "Loading_Payment",
            "Łączę z bezpieczną płatnością…"
        },
        {
            "Update_Title",
            "Dostępna nowa wersja"
        },
        {
            "Update_Body",
            "Jest nowa wersja BitCheck ({0}). Zalecamy aktualizację – zawiera poprawki i ulepszenia."
        },
        {
            "Update_Now",
            "Aktualizuj"
        },
        {
            "Update_BalloonTitle",
            "BitCheck – aktualizacja"
        },
        {
            "Update_BalloonBody",
            "Wersja {0} jest gotowa. Otwórz BitCheck, aby zaktualizować."
        },
        {
            "Update_Downloading",
            "Pobieram aktualizację…"
        },
        {
            "Update_Restarting",
            "Pobrano wersję {0}. Uruchamiam ponownie…"
        },
        {
            "Update_NoSignature",
            "Aktualizacja odrzucona: plik nie ma prawidłowego podpisu cyfrowego."
        },
        {
            "Update_Failed",
            "Aktualizacja nie powiodła się."
        },
        {
            "Update_Check_Failed",
            "Nie udało się sprawdzić aktualizacji."
        },
        {
            "Balloon_NoDrives",
            "Nie wykryto dysków."
        },
        {
            "Balloon_NotEncrypted",
            "Żaden dysk nie jest zaszyfrowany."
        },
        {
            "Balloon_AttentionTitle",
            "wymagane działanie"
        },
        {
            "Balloon_NeedsBackup",
            "Zapisz klucz odzyskiwania dysku {0}."
        },
        {
            "Balloon_Safe",
            "Wszystko w porządku – klucze są zabezpieczone."
        },
        {
            "Server_Title",
            "Brak funkcji BitLocker"
        },
        {
            "Server_Body",
            "Na tym serwerze nie jest zainstalowana funkcja BitLocker, więc nie można chronić dysków.\n\nZainstalować ją teraz? (wymagany restart)"
        },
        {
            "Server_Install",
            "Zainstaluj"
        },
        {
            "Server_Installing",
            "Instaluję funkcję BitLocker…"
        },
        {
            "Server_DoneTitle",
            "Gotowe"
        },
        {
            "Server_DoneBody",
            "Funkcja zainstalowana. Uruchom serwer ponownie, aby włączyć BitLocker."
        },
        {
            "Server_ErrorTitle",
            "Instalacja nie powiodła się"
        },
        {
            "Server_ErrorBody",
            "Szczegóły: {0}"
        },
        {
            "Bug_WindowTitle",
            "Zgłoś problem – BitCheck"
        },
        {
            "Bug_Title",
            "Zgłoś problem"
        },
        {
            "Bug_Subtitle",
            "Napisz, co nie działa. Odpowiemy na podany adres e-mail."
        },
        {
            "Bug_EmailLabel",
            "Twój e-mail (do odpowiedzi)"
        },
        {
            "Bug_DescriptionLabel",
            "Co się stało?"
        },
        {
            "Bug_DescriptionPlaceholder",
            "Np. po kliknięciu „Zabezpiecz klucz” pojawia się błąd…"
        },
        {
            "Bug_LogHeader",
            "Dane techniczne dołączone do zgłoszenia"
        },
        {
            "Bug_LogNote",
            "Dołączymy dziennik programu (bez kluczy odzyskiwania i haseł)."
        },
        {
            "Bug_Send",
            "Wyślij zgłoszenie"
        },
        {
            "Bug_ErrNoDescription",
            "Opisz krótko, co się stało."
        },
        {
            "Bug_ErrEmail",
            "Podaj poprawny adres e-mail."
        },
        {
            "Bug_ErrSend",
            "Nie udało się wysłać:"
        },
        {
            "Bug_ErrConnection",
            "Brak połączenia:"
        },
        {
            "Bug_SentTitle",
            "Dziękujemy!"
        },
        {
            "Bug_SentMessage",
            "Zgłoszenie zostało wysłane. Odpowiemy najszybciej, jak to możliwe."
        }
    };

  /// <summary>
  /// English counterparts are looked up by the same key names as in the Polish table. Any key
  /// missing here falls back to the Polish value instead of failing. The same duplicate-key rule
  /// applies: a repeated key throws from the static initializer. Placeholder numbering must match
  /// the Polish entry for the same key, because the caller formats whichever template comes back
  /// with one argument list. For example, Toast_KeyCreateError uses {0} for the drive and {1} for
  /// the error text in both tables. DrivesFound_2 and DrivesFound_5 hold the same text here, so
  /// English output does not depend on which of the two the caller chooses.
  /// </summary>
  private static readonly Dictionary<string, string> EnStrings = new()
    {
        {
            "Ok",
            "OK"
        },
        {
            "Cancel",
            "Cancel"
        },
        {
            "Close",
            "Close"
        },
        {
            "Later",
            "Later"
        },
        {
            "Save",
            "Save"
        },
        {
            "Open",
            "Open"
        },
        {
            "On",
            "On"
        },
        {
            "Off",
            "Off"
        },
        {
            "Understood",
            "Got it"
        },
        {
            "Great",
            "Great!"
        },
        {
            "Show",
            "Show"
        },
        {
            "Hide",
            "Hide"
        },
        {
            "Notification",
            "Message from BitCheck"
        },
        {
            "AppTitleSlogan",
            "BitLocker key protection"
        },
        {
            "Refresh",
            "Check again"
        },
        {
            "Help",
            "Help"
        },
        {
            "Settings",
            "Settings"
        },
        {
            "MyAccount",
            "My account"
        },
        {
            "ReportBug",
            "Report a problem"
        },
        {
            "PrivacyPolicy",
            "Privacy policy"
        },
        {
            "Coffee",
            "Support us ☕"
        },
        {
            "YourDrives",
            "Your drives"
        },
        {
            "ScanProgress",
            "Checking drives…"
        },
        {
            "LastScan",
            "Last checked: today, {0}"
        },
        {
            "DrivesFound_1",
            "{0} drive"
        },
        {
            "DrivesFound_2",
            "{0} drives"
        },
        {
            "DrivesFound_5",
            "{0} drives"
        },
        {
            "NoDrivesFound",
            "No drives that BitLocker can protect were found."
        },
        {
            "MonitoringActive",
            "BitCheck is watching your keys"
        },
        {
            "Footer_FreeStatus",
            "Free version – you save key copies yourself"
        },
        {
            "TT_NoAutoBackup",
            "Automatic key backup to your online account is available in PRO. Click to learn more."
        },
        {
            "TT_MonitoringActive",
            "BitCheck runs in the background and saves key copies to your online account automatically."
        },
        {
            "TT_Refresh",
            "Check the status of all drives again"
        },
        {
            "TT_Help",
            "Explanations and help"
        },
        {
            "TT_Settings",
            "Language, start with Windows, automatic backups"
        },
        {
            "TT_Account",
            "License and your online account"
        },
        {
            "TT_Coffee",
            "Support the free version"
        },
        {
            "TT_ReportBug",
            "Tell us if something doesn't work"
        },
        {
            "Tray_Open",
            "Open BitCheck"
        },
        {
            "Tray_Exit",
            "Exit BitCheck"
        },
        {
            "Tray_CheckNow",
            "Check now"
        },
        {
            "Tray_PauseNotifications",
            "Pause notifications for 1 hour"
        },
        {
            "Tray_ProtectDrive",
            "Protect the key of drive {0}"
        },
        {
            "Tray_TipOk",
            "all keys are protected"
        },
        {
            "Tray_TipWarn",
            "protect the data on drive {0}"
        },
        {
            "Tray_TipBusy",
            "encrypting or waiting for a restart"
        },
        {
            "Tray_TipAlert",
            "URGENT: drive {0} is encrypting without a key"
        },
        {
            "Notify_UrgentTitle",
            "Encrypting without a recovery key"
        },
        {
            "Notify_UrgentBody",
            "Drive {0}: don't restart the computer before you create the key."
        },
        {
            "Notify_CreateKey",
            "Create key"
        },
        {
            "Notify_RestartBody",
            "Windows checks the hardware and starts encrypting."
        },
        {
            "Notify_ActionBody",
            "Without a copy you can lose your files when Windows asks for the key."
        },
        {
            "Notify_NewDriveTitle",
            "New drive {0} detected"
        },
        {
            "Notify_NewDriveBody",
            "Files on it are not encrypted."
        },
        {
            "Notify_Skip",
            "Skip"
        },
        {
            "Notify_BackupTitle",
            "Key of drive {0} saved"
        },
        {
            "Notify_BackupBody",
            "The copy is in your online account. Nothing else to do."
        },
        {
            "Notify_UpdateAction",
            "Update"
        },
        {
            "SetNotify_Header",
            "NOTIFICATIONS NEXT TO THE CLOCK"
        },
        {
            "Settings_SectionProtection",
            "PROTECTION"
        },
        {
            "Chip_Waiting",
            "Waiting for restart"
        },
        {
            "Card_StatusUnknown",
            "Cannot check"
        },
        {
            "Card_MsgUnknown",
            "Windows did not report the BitLocker state of this drive. BitCheck does not show uncertain information."
        },
        {
            "Hero_UnknownTitle",
            "Cannot check encryption of drive {0}"
        },
        {
            "Hero_UnknownSub",
            "Windows did not report the BitLocker state, so no guessed result is shown. Check again – if it keeps happening, report a problem."
        },
        {
            "Hero_NotAdminTitle",
            "BitCheck is running without administrator rights"
        },
        {
            "Hero_NotAdminSub",
            "Without them Windows hides the encryption state and keys, so BitCheck shows nothing. Run it as administrator and confirm the User Account Control prompt."
        },
        {
            "Hero_NotAdminAction",
            "Run as administrator"
        },
        {
            "Copies_HintFree",
            "Protect your data with \"Protect your data\"."
        },
        {
            "Details_PanelTitle",
            "Drive {0} details"
        },
        {
            "Details_Unlock",
            "Unlock"
        },
        {
            "Details_LastCopy",
            "Last key copy"
        },
        {
            "Details_Never",
            "none"
        },
        {
            "Details_NoKey",
            "No recovery key"
        },
        {
            "Tools_Title",
            "Tools"
        },
        {
            "Tools_ShowKey",
            "Show recovery key"
        },
        {
            "Tools_Details",
            "Technical drive details"
        },
        {
            "Tools_CheckDrives",
            "Check drives and USB sticks"
        },
        {
            "Bg_TitleFree",
            "Computer protection"
        },
        {
            "Bg_EncryptedCount",
            "Encrypted drives: {0} of {1}"
        },
        {
            "Bg_CheckOnOpen",
            "Start with Windows: off"
        },
        {
            "Bg_Tpm",
            "TPM module {0}"
        },
        {
            "Bg_ProHint",
            "PRO: automatic copies, background work"
        },
        {
            "Update_StoreHint",
            "The Microsoft Store version updates through the Store – the button opens BitCheck in the Store."
        },
        {
            "Update_RemindTomorrow",
            "Remind me tomorrow"
        },
        {
            "License_NoKeyHint",
            "No key yet? It arrives by e-mail after payment."
        },
        {
            "License_NowActive",
            "Already on:"
        },
        {
            "License_Active1",
            "Keys go to your online account"
        },
        {
            "License_Active2",
            "BitCheck starts with Windows"
        },
        {
            "License_Active3",
            "The icon next to the clock shows the protection status"
        },
        {
            "License_PanelHint",
            "You can also see your keys at keyaccount.example/panel – sign in with the same e-mail."
        },
        {
            "Encrypt_Step1",
            "BitCheck creates a recovery key."
        },
        {
            "Encrypt_Step2",
            "You save a copy right away – don't skip this step."
        },
        {
            "Encrypt_Step3",
            "System drive: encryption starts after the computer restarts."
        },
        {
            "Encrypt_RestartWarning",
            "Use \"Restart\", not \"Shut down\" – Windows has to run a hardware test."
        },
        {
            "Settings_SectionOther",
            "OTHER"
        },
        {
            "Settings_ProHint",
            "Options marked PRO are available after upgrading."
        },
        {
            "SetNotify_Action",
            "When a key needs attention"
        },
        {
            "SetNotify_ActionHint",
            "No key copy (urgent notifications are always on)"
        },
        {
            "SetNotify_Restart",
            "When a restart is needed"
        },
        {
            "SetNotify_Saved",
            "Copy saved confirmations and new drives"
        },
        {
            "SetNotify_Updates",
            "New versions and messages from BitCheck"
        },
        {
            "Hero_ScanningTitle",
            "Checking your drives…"
        },
        {
            "Hero_ScanningSubtitle",
            "This takes just a moment."
        },
        {
            "Hero_Summary",
            "Drives: {0} · encrypted: {1} · key saved: {2}"
        },
        {
            "Hero_SafeTitle",
            "All good"
        },
        {
            "Hero_SafeSubtitleFree",
            "Recovery keys for all encrypted drives are saved. Keep the file or printout somewhere safe, outside this computer."
        },
        {
            "Hero_SafeSubtitlePro",
            "Recovery keys are safely stored in your online account. BitCheck looks after them – nothing for you to do."
        },
        {
            "Hero_NeedsBackupTitle1",
            "Save the recovery key for drive {0}"
        },
        {
            "Hero_NeedsBackupTitleN",
            "Save the recovery keys for drives {0}"
        },
        {
            "Hero_NeedsBackupSubtitle",
            "The drive is encrypted. If Windows ever asks for the key – e.g. after an update or a repair – you will lose access to your files without it. Saving it takes a minute."
        },
        {
            "Hero_NeedsBackupAction",
            "Save the key now"
        },
        {
            "Hero_CriticalTitle",
            "Urgent: drive {0} has no recovery key"
        },
        {
            "Hero_CriticalSubtitle",
            "Encryption is running but there is no emergency key. Create it now, before you restart the computer."
        },
        {
            "Hero_CriticalAction",
            "Create and save the key"
        },
        {
            "Hero_NotEncryptedTitle",
            "Your drives are not encrypted"
        },
        {
            "Hero_NotEncryptedSubtitle",
            "BitLocker encryption protects your files if your laptop is lost or stolen. You can turn it on for a drive below."
        },
        {
            "Hero_NotEncryptedAction",
            "Do I need encryption?"
        },
        {
            "Hero_InProgressTitle",
            "Encryption change in progress"
        },
        {
            "Hero_InProgressSubtitle",
            "You can keep using your computer. BitCheck shows the progress below."
        },
        {
            "Hero_NoDrivesTitle",
            "No drives found"
        },
        {
            "Hero_NoDrivesSubtitle",
            "BitCheck can't see any drives that support BitLocker. Try checking again."
        },
        {
            "Hero_ErrorTitle",
            "Couldn't check the drives"
        },
        {
            "Hero_ErrorSubtitle",
            "Please try again. If it keeps happening, click “Report a problem” at the bottom."
        },
        {
            "Hero_Explain",
            "What is a recovery key?"
        },
        {
            "Hero2_KickerAction",
            "ACTION NEEDED"
        },
        {
            "Hero2_KickerUrgent",
            "URGENT"
        },
        {
            "Hero2_KickerChanges",
            "CHANGES IN PROGRESS"
        },
        {
            "Hero2_KickerSafe",
            "ALL GOOD"
        },
        {
            "Hero2_NeedsBackupTitle1",
            "Protect the data on drive {0}"
        },
        {
            "Hero2_NeedsBackupTitleN",
            "Protect the data on drives {0}"
        },
        {
            "Hero2_NeedsBackupSub",
            "The key exists only on this computer. Without a copy you can lose your files."
        },
        {
            "Hero2_SafeTitle",
            "Your drives are protected"
        },
        {
            "Hero2_SafeSubFree",
            "You have a saved copy of the key. Keep it away from this computer."
        },
        {
            "Hero2_SafeSubPro",
            "Keys have a copy in your online account. BitCheck watches for changes in the background."
        },
        {
            "Hero2_SafeSubUltra",
            "Every key has a copy in your online account and by e-mail."
        },
        {
            "Hero2_RestartTitle",
            "Restart to encrypt drive {0}"
        },
        {
            "Hero2_RestartSub",
            "Windows checks the hardware on restart and starts encrypting. Use \"Restart\", not \"Shut down\"."
        },
        {
            "Hero2_RestartAction",
            "Restart"
        },
        {
            "Hero2_Later",
            "Later"
        },
        {
            "Hero2_RestartConfirmTitle",
            "Restart the computer?"
        },
        {
            "Hero2_RestartConfirmBody",
            "Save your open files. The computer restarts, Windows runs a hardware test and starts encrypting."
        },
        {
            "Hero2_NotEncTitle",
            "Your files are not encrypted"
        },
        {
            "Hero2_NotEncSub",
            "If the laptop is stolen, anyone can read the drive. BitLocker is the protection built into Windows."
        },
        {
            "Hero2_NotEncAction",
            "Encrypt drive {0}"
        },
        {
            "Hero2_NotEncLink",
            "Do I need encryption?"
        },
        {
            "Chip_Encrypted",
            "Encrypted"
        },
        {
            "Chip_NotEncrypted",
            "Not encrypted"
        },
        {
            "Chip_Encrypting",
            "Encrypting {0}%"
        },
        {
            "Chip_ProtOn",
            "Protection on"
        },
        {
            "Chip_ProtOff",
            "Protection suspended"
        },
        {
            "Chip_KeyCopy",
            "Key copy saved"
        },
        {
            "Chip_NoKeyCopy",
            "No key copy"
        },
        {
            "Chip_NoKey",
            "No key"
        },
        {
            "QS_Title",
            "Where to save a copy of the key?"
        },
        {
            "QS_Hint",
            "Best away from this computer"
        },
        {
            "QS_Cloud",
            "Online account"
        },
        {
            "QS_CloudDesc",
            "From your phone when the PC asks for the key."
        },
        {
            "QS_Email",
            "E-mail"
        },
        {
            "QS_EmailDesc",
            "A copy in your mailbox."
        },
        {
            "QS_Usb",
            "USB stick"
        },
        {
            "QS_UsbDesc",
            "A file with the key and instructions."
        },
        {
            "QS_Print",
            "Printout"
        },
        {
            "QS_PrintDesc",
            "A sheet to keep with your documents."
        },
        {
            "QS_Recommended",
            "RECOMMENDED"
        },
        {
            "Side_Benefit1",
            "Online account copy – automatic"
        },
        {
            "Side_Benefit2",
            "Runs in the background from Windows start"
        },
        {
            "Side_Benefit3",
            "Key copy by e-mail"
        },
        {
            "Side_Benefit4",
            "New keys saved right away"
        },
        {
            "Side_Benefit5",
            "Notifications next to the clock"
        },
        {
            "Side_PricePer",
            "per year · less than PLN 9 a month"
        },
        {
            "Side_Compare",
            "Compare FREE and PRO"
        },
        {
            "Copies_Title",
            "Key copies"
        },
        {
            "Copies_Cloud",
            "Online account"
        },
        {
            "Copies_Email",
            "E-mail"
        },
        {
            "Copies_Offline",
            "USB stick or printout"
        },
        {
            "Copies_Save",
            "Save"
        },
        {
            "Copies_HintPro",
            "A second, offline copy (USB stick or printout) works even without internet."
        },
        {
            "Copies_UltraKicker",
            "ULTRA · AUTOMATIC"
        },
        {
            "Copies_HintUltra",
            "After every key change a new copy goes to your account and e-mail by itself."
        },
        {
            "Bg_Title",
            "Background work"
        },
        {
            "Bg_Monitoring",
            "Monitoring active"
        },
        {
            "Bg_Startup",
            "Starts with Windows"
        },
        {
            "Bg_StartupOff",
            "Start with Windows is off"
        },
        {
            "Bg_License",
            "{0} license active"
        },
        {
            "Footer_Checked",
            "· checked today, {0}"
        },
        {
            "Drives_Summary",
            "Drives: {0} · with key copy: {1}"
        },
        {
            "Explain_Key_Title",
            "What is a recovery key?"
        },
        {
            "Explain_Key_P1",
            "It's a 48-digit number that unlocks an encrypted drive when Windows can't do it by itself."
        },
        {
            "Explain_Key_P2",
            "Windows may ask for it after a BIOS update, a repair or part replacement, or when you move the drive to another computer."
        },
        {
            "Explain_Key_P3",
            "Without the key nobody – not even a repair shop or Microsoft – can recover your files. That's why you should keep a copy outside the computer."
        },
        {
            "Explain_Enc_Title",
            "Do I need encryption?"
        },
        {
            "Explain_Enc_P1",
            "Encryption means that if your laptop is lost or stolen, nobody can read your files, photos or documents."
        },
        {
            "Explain_Enc_P2",
            "Day to day nothing changes – you sign in to Windows as usual."
        },
        {
            "Explain_Enc_P3",
            "Important: after turning encryption on, save the recovery key. BitCheck will remind you."
        },
        {
            "Explain_MoreOnline",
            "More at drivekeys.example"
        },
        {
            "Help_Online",
            "Help at drivekeys.example"
        },
        {
            "Welcome_Title",
            "Welcome to BitCheck"
        },
        {
            "Welcome_Intro",
            "BitCheck makes sure you never lose access to your files."
        },
        {
            "Welcome_Step1",
            "It checks which drives are encrypted with BitLocker."
        },
        {
            "Welcome_Step2",
            "It shows their recovery key – 48 digits Windows may ask for one day."
        },
        {
            "Welcome_Step3",
            "It helps you keep the key outside the computer: on a USB stick, on paper or in your online account (PRO)."
        },
        {
            "Welcome_Start",
            "Let's start"
        },
        {
            "Card_Title",
            "Drive {0}"
        },
        {
            "Card_KindSystem",
            "System drive (Windows)"
        },
        {
            "Card_KindInternal",
            "Internal drive"
        },
        {
            "Card_KindRemovable",
            "USB drive"
        },
        {
            "Card_StatusProtected",
            "Protected"
        },
        {
            "Card_StatusNeedsBackup",
            "Not protected"
        },
        {
            "Card_StatusCritical",
            "Urgent"
        },
        {
            "Card_StatusNotEncrypted",
            "Not encrypted"
        },
        {
            "Card_StatusEncrypting",
            "Encrypting {0}%"
        },
        {
            "Card_StatusDecrypting",
            "Decrypting {0}%"
        },
        {
            "Card_StatusWaiting",
            "Waiting for restart"
        },
        {
            "Card_MsgProtectedFile",
            "The drive is encrypted and you have saved its recovery key. Keep the file or printout outside this computer."
        },
        {
            "Card_MsgProtectedCloud",
            "The drive is encrypted and its recovery key is safely stored in your BitCheck online account."
        },
        {
            "Card_LastBackup",
            "Last copy: {0}."
        },
        {
            "Card_MsgNeedsBackup",
            "The drive is encrypted but you have no copy of the key. If Windows asks for it, you will lose access to your files without it."
        },
        {
            "Card_MsgCritical",
            "Encryption is running and the drive has no recovery key. Create it now, before you restart the computer."
        },
        {
            "Card_MsgNotEncrypted",
            "Files on this drive are not encrypted. If the computer is lost or stolen, someone could read them."
        },
        {
            "Card_MsgNotEncryptedRemovable",
            "This drive is not encrypted. Anyone who finds it can read the files on it."
        },
        {
            "Card_MsgEncrypting",
            "The drive is being encrypted. You can keep using your computer."
        },
        {
            "Card_MsgDecrypting",
            "Encryption is being turned off. You can keep using your computer."
        },
        {
            "Card_MsgWaiting",
            "Encryption will finish after you restart the computer."
        },
        {
            "Card_ProgressText",
            "{0}% done"
        },
        {
            "Card_KeyLabel",
            "Recovery key"
        },
        {
            "Card_KeyLabelWithId",
            "Recovery key · ID {0}"
        },
        {
            "Card_Copy",
            "Copy"
        },
        {
            "Card_ActionSave",
            "Save key to a file"
        },
        {
            "Card_ActionCreateKey",
            "Create the key now"
        },
        {
            "Card_ActionEncrypt",
            "Turn on encryption"
        },
        {
            "Card_Print",
            "Print"
        },
        {
            "Card_Email",
            "Send by e-mail"
        },
        {
            "Card_Cloud",
            "Save to online account"
        },
        {
            "Card_MenuDetails",
            "Technical details"
        },
        {
            "Card_MenuDecrypt",
            "Turn off encryption…"
        },
        {
            "Card_ActionProtect",
            "Protect your data"
        },
        {
            "Card_MenuShowKey",
            "Show recovery key"
        },
        {
            "Protect_Title",
            "Protect the key for drive {0}"
        },
        {
            "Protect_Intro",
            "Where do you want to keep a copy of the key? Pick one place – you can add more later."
        },
        {
            "Protect_UsbTitle",
            "On a USB stick or another drive"
        },
        {
            "Protect_UsbDesc",
            "A file with the key and instructions. Ideally on a USB stick kept somewhere safe."
        },
        {
            "Protect_PrintTitle",
            "On paper"
        },
        {
            "Protect_PrintDesc",
            "Print a page with the key and keep it with your important documents."
        },
        {
            "Protect_CloudTitle",
            "In your online account"
        },
        {
            "Protect_CloudDesc",
            "A copy of the key in your BitCheck account (keyaccount.example) – reachable from your phone and any computer."
        },
        {
            "Protect_EmailTitle",
            "By e-mail"
        },
        {
            "Protect_EmailDesc",
            "We'll send a copy of the key to your mailbox."
        },
        {
            "Protect_Recommended",
            "Recommended"
        },
        {
            "Protect_RecommendedWhy",
            "A copy away from this computer – it won't get lost with a USB stick or a sheet of paper."
        },
        {
            "ShowKey_Title",
            "Recovery key for drive {0}"
        },
        {
            "ShowKey_Note",
            "Don't show it to anyone. Whoever has this key can unlock the drive."
        },
        {
            "TT_Copy",
            "Copy the key to the clipboard (cleared after 30 s)"
        },
        {
            "TT_Export",
            "Save the key to a file – ideally on a USB stick"
        },
        {
            "TT_Print",
            "Print a page with the key and instructions"
        },
        {
            "TT_Cloud",
            "Save a copy of the key in your online account (keyaccount.example)"
        },
        {
            "TT_Email",
            "Send a copy of the key to your e-mail"
        },
        {
            "TT_CreateKey",
            "Create an emergency key for the drive being encrypted"
        },
        {
            "TT_Encrypt",
            "Turn on BitLocker encryption for this drive"
        },
        {
            "TT_More",
            "More options"
        },
        {
            "TT_ProFeature",
            "Available in PRO"
        },
        {
            "Details_Title",
            "Drive {0} details"
        },
        {
            "Details_Drive",
            "Drive"
        },
        {
            "Details_Size",
            "Capacity"
        },
        {
            "Details_Method",
            "Encryption method"
        },
        {
            "Details_Protection",
            "BitLocker protection"
        },
        {
            "Details_ProtectionOn",
            "On"
        },
        {
            "Details_ProtectionOff",
            "Suspended / off"
        },
        {
            "Details_Conversion",
            "Status"
        },
        {
            "Details_KeyId",
            "Key ID"
        },
        {
            "ExportWarningTitle",
            "Where to save the key?"
        },
        {
            "ExportWarningMessage",
            "Save the key on a USB stick or another drive – not on the drive it unlocks. If that drive gets locked, a file stored on it will be out of reach."
        },
        {
            "Export_ChooseLocation",
            "Choose location"
        },
        {
            "Export_DialogTitle",
            "Save the recovery key for drive {0}"
        },
        {
            "Export_DefaultFileName",
            "BitLocker key {0} - {1}.html"
        },
        {
            "Export_FilterHtml",
            "Page with instructions"
        },
        {
            "Export_FilterTxt",
            "Text file"
        },
        {
            "ExportSameDriveTitle",
            "Choose another drive"
        },
        {
            "ExportSameDriveError",
            "The key can't be saved on the drive it unlocks. Plug in a USB stick or choose another drive."
        },
        {
            "Export_ErrorTitle",
            "Couldn't save the file"
        },
        {
            "Export_ErrorMessage",
            "Try a different location (e.g. a USB stick).\n\nDetails: {0}"
        },
        {
            "ToastExportSuccess",
            "Key saved: {0}"
        },
        {
            "ToastKeyCopied",
            "Key copied. The clipboard will be cleared in 30 seconds."
        },
        {
            "Print_ConfirmTitle",
            "Did it print?"
        },
        {
            "Print_ConfirmMessage",
            "A page with the key and instructions opened in your browser. Print it and keep it somewhere safe (e.g. with your documents)."
        },
        {
            "Print_ConfirmYes",
            "Yes, I have a printout"
        },
        {
            "Print_ConfirmNo",
            "Not yet"
        },
        {
            "Print_Thanks",
            "Great! Your key is safe on paper."
        },
        {
            "Print_Error",
            "Couldn't prepare the printout."
        },
        {
            "Email_Title",
            "Send the key by e-mail"
        },
        {
            "Email_Intro",
            "We'll send a copy of the recovery key to this address. Pick a mailbox you can also open on your phone."
        },
        {
            "Email_Header",
            "E-mail address"
        },
        {
            "Email_Placeholder",
            "e.g. john.smith@gmail.com"
        },
        {
            "Email_Send",
            "Send"
        },
        {
            "Toast_EmailSent",
            "A copy of the key was sent to {0}."
        },
        {
            "Toast_EmailError",
            "Couldn't send the e-mail: {0}"
        },
        {
            "Toast_EmailInvalid",
            "Please enter a valid e-mail address."
        },
        {
            "Toast_EmailUltraOnly",
            "Automatic e-mail delivery is available in ULTRA."
        },
        {
            "CloudBackupProgress",
            "Saving a copy of the key to your online account…"
        },
        {
            "CloudBackupSuccess",
            "Key copy saved to your online account."
        },
        {
            "CloudBackupError",
            "Couldn't save the copy to your online account. Check your internet connection and try again."
        },
        {
            "Toast_CloudAuto",
            "Key for drive {0} saved automatically to your online account."
        },
        {
            "Toast_CloudAutoError",
            "Couldn't save the key for drive {0} automatically. We'll try again."
        },
        {
            "Toast_DriveEncrypted",
            "Drive {0} is now encrypted. Save its recovery key now."
        },
        {
            "Toast_NoKey",
            "Drive {0} has no recovery key yet."
        },
        {
            "Toast_KeyCreated",
            "A recovery key was created for drive {0}. Save it now."
        },
        {
            "Toast_KeyCreateError",
            "Couldn't create a key for drive {0}: {1}"
        },
        {
            "Toast_RefreshDone",
            "Drive status checked."
        },
        {
            "Encrypt_Title",
            "Turn on encryption?"
        },
        {
            "Encrypt_Body",
            "BitLocker will encrypt drive {0}. You can keep working – encryption runs in the background."
        },
        {
            "Encrypt_Note",
            "Once it starts, BitCheck will ask you to save the recovery key. Don't skip this step."
        },
        {
            "Encrypt_Confirm",
            "Turn on encryption"
        },
        {
            "Encrypt_Starting",
            "Starting encryption of drive {0}…"
        },
        {
            "Encrypt_Started",
            "Encryption of drive {0} has started."
        },
        {
            "Encrypt_Error",
            "Couldn't turn on encryption: {0}"
        },
        {
            "Decrypt_Title",
            "Turn off encryption?"
        },
        {
            "Decrypt_Body",
            "Files on drive {0} will no longer be protected. If the computer is lost or stolen, someone could read them. This takes from a few minutes to a few hours."
        },
        {
            "Decrypt_Confirm",
            "Turn off encryption"
        },
        {
            "Decrypt_Starting",
            "Turning off encryption of drive {0}…"
        },
        {
            "Decrypt_Started",
            "Decryption of drive {0} has started."
        },
        {
            "Decrypt_Error",
            "Couldn't turn off encryption: {0}"
        },
        {
            "Settings_Title",
            "Settings"
        },
        {
            "Settings_Language",
            "Language"
        },
        {
            "Settings_CloudBackup",
            "Automatic key backup to your online account"
        },
        {
            "Settings_CloudBackupDesc",
            "After every change BitCheck saves the key to your online account (keyaccount.example)."
        },
        {
            "Settings_RunAtStartup",
            "Start with Windows"
        },
        {
            "Settings_RunAtStartupDesc",
            "BitCheck runs in the background and notices changes right away."
        },
        {
            "Settings_AutoUpdate",
            "Tell me about new versions"
        },
        {
            "Settings_AppLogs",
            "Keep an app log"
        },
        {
            "Settings_AppLogsDesc",
            "Helps us fix bugs. Contains no keys or passwords."
        },
        {
            "Settings_OpenLogs",
            "Open the app log"
        },
        {
            "Settings_RequiresPro",
            " (PRO)"
        },
        {
            "ToastSettingsSaved",
            "Settings saved."
        },
        {
            "Account_Status",
            "{0} license · {1}"
        },
        {
            "Account_Panel",
            "My online account (keyaccount.example)"
        },
        {
            "Account_Buy",
            "Buy PRO"
        },
        {
            "Account_Activate",
            "I already have a license key"
        },
        {
            "Account_Deactivate",
            "Deactivate license on this computer"
        },
        {
            "Account_DeactivateConfirm",
            "BitCheck will return to the free version on this computer. You can then activate the license on another computer."
        },
        {
            "License_Title",
            "Activate license"
        },
        {
            "License_Instruction",
            "Enter the e-mail used for the purchase and the license key from the message we sent you."
        },
        {
            "License_EmailLabel",
            "E-mail"
        },
        {
            "License_EmailPlaceholder",
            "e.g. john.smith@gmail.com"
        },
        {
            "License_KeyLabel",
            "License key"
        },
        {
            "License_KeyPlaceholder",
            "BC-PRO-XXXX-XXXX-XXXX"
        },
        {
            "License_Activate",
            "Activate"
        },
        {
            "License_ErrorEmpty",
            "Enter your e-mail and license key."
        },
        {
            "License_Connecting",
            "Connecting to the license server…"
        },
        {
            "License_Error",
            "Couldn't activate the license: {0}"
        },
        {
            "License_ErrorGeneric",
            "check the key and your internet connection"
        },
        {
            "License_SuccessTitle",
            "License active"
        },
        {
            "License_SuccessMessage",
            "Thank you! From now on BitCheck saves key copies to your online account by itself and runs in the background."
        },
        {
            "License_Deactivated",
            "The license was deactivated on this computer."
        },
        {
            "Toast_LicenseBlocked",
            "The license was blocked: {0}"
        },
        {
            "Toast_LicenseDeactivated",
            "The license expired or is no longer active. BitCheck now runs as the free version."
        },
        {
            "UpsellTitlePro",
            "Let BitCheck look after your keys"
        },
        {
            "UpsellSubtitlePro",
            "PRO saves your keys automatically and tells you when something changes."
        },
        {
            "Upsell_Benefit1",
            "Automatic key backup to your online account – reachable from your phone and any computer"
        },
        {
            "Upsell_Benefit2",
            "Runs in the background and spots new or changed drives right away"
        },
        {
            "Upsell_Benefit3",
            "Send the key by e-mail with one click"
        },
        {
            "Upsell_Price",
            "PLN 99/year · cancel any time"
        },
        {
            "Upsell_Cta",
            "Turn on PRO protection"
        },
        {
            "Upsell_Compare",
            "Compare versions"
        },
        {
            "BuyPro",
            "Turn on PRO protection"
        },
        {
            "UpsellTitleUltra",
            "Maximum protection – ULTRA"
        },
        {
            "UpsellSubtitleUltra",
            "For those who want the key stored in several places at once."
        },
        {
            "UpsellUltra_Benefit1",
            "Automatic e-mail of the key after every change"
        },
        {
            "UpsellUltra_Benefit2",
            "Copy in your online account, in your mailbox and in a file – nothing to remember"
        },
        {
            "UpsellUltra_Benefit3",
            "All PRO features"
        },
        {
            "UpsellUltra_Price",
            "Details in your online account"
        },
        {
            "BuyUltra",
            "Upgrade to ULTRA"
        },
        {
            "UpsellC_Title",
            "Protection you don't have to remember"
        },
        {
            "UpsellC_Sub",
            "FREE shows the state of your drives. PRO keeps copies of your keys by itself."
        },
        {
            "UpsellC_Feature",
            "Feature"
        },
        {
            "UpsellC_Row1",
            "Drive encryption status"
        },
        {
            "UpsellC_Row2",
            "Key to a file and on paper"
        },
        {
            "UpsellC_Row3",
            "Copy in your online account"
        },
        {
            "UpsellC_Row4",
            "Runs in the background, starts with Windows"
        },
        {
            "UpsellC_Row5",
            "Key copy by e-mail"
        },
        {
            "UpsellC_Row6",
            "Automatic copy of new keys"
        },
        {
            "UpsellC_Price",
            "PLN 99"
        },
        {
            "UpsellC_PricePer",
            "per year · less than PLN 9 a month"
        },
        {
            "UpsellC_Cta",
            "Go PRO"
        },
        {
            "UpsellC_Stay",
            "Stay on FREE"
        },
        {
            "UpsellC_CtaUltra",
            "Go ULTRA"
        },
        {
            "UpsellC_RowAutoMail",
            "Key by e-mail automatically after every change"
        },
        {
            "UpsellC_RowDevices",
            "Computers per license"
        },
        {
            "UpsellC_RowPrice",
            "Price per year"
        },
        {
            "UpsellC_PriceFree",
            "PLN 0"
        },
        {
            "UpsellC_PriceUltra",
            "PLN 249"
        },
        {
            "UpsellDialog_Title",
            "Automatic key protection"
        },
        {
            "UpsellDialog_Body",
            "In PRO, BitCheck secures your recovery keys by itself. Nothing to remember."
        },
        {
            "Compare_Title",
            "Compare versions"
        },
        {
            "Compare_Feature",
            "Feature"
        },
        {
            "Feature_Detection",
            "Drive encryption check"
        },
        {
            "Feature_Export",
            "Save key to a file"
        },
        {
            "Feature_Print",
            "Print key with instructions"
        },
        {
            "Feature_Cloud",
            "Automatic backup to your online account"
        },
        {
            "Feature_Panel",
            "Access keys from a browser"
        },
        {
            "Feature_Monitoring",
            "Runs in the background 24/7"
        },
        {
            "Feature_AutoUpdate",
            "Update notifications"
        },
        {
            "Feature_Email",
            "Send key by e-mail"
        },
        {
            "Feature_EmailAuto",
            "Automatic e-mail delivery"
        },
        {
            "Buy_Title",
            "Buy PRO"
        },
        {
            "Buy_EmailIntro",
            "We'll send the license key and the receipt to this address."
        },
        {
            "Buy_EmailHeader",
            "Your e-mail"
        },
        {
            "Buy_EmailPlaceholder",
            "e.g. john.smith@gmail.com"
        },
        {
            "Buy_Continue",
            "Go to payment"
        },
        {
            "Buy_ErrorTitle",
            "Couldn't start the payment"
        },
        {
            "Buy_ErrorBody",
            "Please try again in a moment.\n\nDetails: {0}"
        },
        {
            "Buy_Opened",
            "The secure payment page (Stripe) opened in your browser."
        },
        {
            "Buy_KeyWillArrive",
            "After payment the license key will be sent to {0}."
        },
        {
            "Buy_PasteKey",
            "Paste the key from the e-mail here"
        },
        {
            "Buy_ActivateTitle",
            "Activate PRO"
        },
        {
            "Buy_NoKey",
            "Paste the license key from the e-mail."
        },
        {
            "Buy_ActivateLater",
            "When the e-mail with the key arrives, choose “My account” → “I already have a license key”."
        },
        {
            "Loading_Payment",
            "Connecting to secure payment…"
        },
        {
            "Update_Title",
            "New version available"
        },
        {
            "Update_Body",
            "A new version of BitCheck ({0}) is available. We recommend updating – it includes fixes and improvements."
        },
        {
            "Update_Now",
            "Update"
        },
        {
            "Update_BalloonTitle",
            "BitCheck – update"
        },
        {
            "Update_BalloonBody",
            "Version {0} is ready. Open BitCheck to update."
        },
        {
            "Update_Downloading",
            "Downloading the update…"
        },
        {
            "Update_Restarting",
            "Version {0} downloaded. Restarting…"
        },
        {
            "Update_NoSignature",
            "Update rejected: the file has no valid digital signature."
        },
        {
            "Update_Failed",
            "The update failed."
        },
        {
            "Update_Check_Failed",
            "Couldn't check for updates."
        },
        {
            "Balloon_NoDrives",
            "No drives detected."
        },
        {
            "Balloon_NotEncrypted",
            "No drive is encrypted."
        },
        {
            "Balloon_AttentionTitle",
            "action needed"
        },
        {
            "Balloon_NeedsBackup",
            "Save the recovery key for drive {0}."
        },
        {
            "Balloon_Safe",
            "All good – your keys are secured."
        },
        {
            "Server_Title",
            "BitLocker feature missing"
        },
        {
            "Server_Body",
            "The BitLocker feature is not installed on this server, so drives can't be protected.\n\nInstall it now? (restart required)"
        },
        {
            "Server_Install",
            "Install"
        },
        {
            "Server_Installing",
            "Installing the BitLocker feature…"
        },
        {
            "Server_DoneTitle",
            "Done"
        },
        {
            "Server_DoneBody",
            "The feature is installed. Restart the server to enable BitLocker."
        },
        {
            "Server_ErrorTitle",
            "Installation failed"
        },
        {
            "Server_ErrorBody",
            "Details: {0}"
        },
        {
            "Bug_WindowTitle",
            "Report a problem – BitCheck"
        },
        {
            "Bug_Title",
            "Report a problem"
        },
        {
            "Bug_Subtitle",
            "Tell us what doesn't work. We'll reply to the e-mail you enter."
        },
        {
            "Bug_EmailLabel",
            "Your e-mail (for our reply)"
        },
        {
            "Bug_DescriptionLabel",
            "What happened?"
        },
        {
            "Bug_DescriptionPlaceholder",
            "E.g. clicking “Protect key” shows an error…"
        },
        {
            "Bug_LogHeader",
            "Technical data attached to the report"
        },
        {
            "Bug_LogNote",
            "The app log will be attached (no recovery keys or passwords)."
        },
        {
            "Bug_Send",
            "Send report"
        },
        {
            "Bug_ErrNoDescription",
            "Please describe briefly what happened."
        },
        {
            "Bug_ErrEmail",
            "Please enter a valid e-mail address."
        },
        {
            "Bug_ErrSend",
            "Couldn't send:"
        },
        {
            "Bug_ErrConnection",
            "No connection:"
        },
        {
            "Bug_SentTitle",
            "Thank you!"
        },
        {
            "Bug_SentMessage",
            "Your report was sent. We'll get back to you as soon as possible."
        }
    };

  /// <summary>
  /// The default argument means a parameterless construction starts in Polish. Passing null or an
  /// unrecognised code gives the same result, because the value goes through SetLanguage rather
  /// than straight into the field.
  /// </summary>
  public LocalizationService(string initialLanguage = "PL")
  {
    // Routing through SetLanguage instead of assigning the field keeps a single normalization
    // rule. For example, new LocalizationService("En") ends up with CurrentLanguage "EN", while
    // new LocalizationService("fr") ends up with "PL".
    this.SetLanguage(initialLanguage);
  }

  /// <summary>
  /// Changes only the code used by later GetString calls. Strings already fetched and shown keep
  /// their old text until the caller asks for them again.
  /// </summary>
  public void SetLanguage(string language)
  {
    // The null-conditional call skips ToUpper when language is null, and comparing null with "EN"
    // is false, so null falls through to "PL" without throwing. Only an input that upper-cases to
    // exactly "EN" selects English. For example, "en", "En" and "EN" give "EN", while " en" with a
    // space, "ENG", "de" and "" all give "PL".
    this._currentLanguage = language?.ToUpper() == "EN" ? "EN" : "PL";
  }

  /// <summary>
  /// Resolves a key in up to three steps: the table for the current language, then the Polish table
  /// in English mode, then the key text itself. A missing translation therefore shows up on screen
  /// as its key name, such as "Hero_SafeTitle", rather than as an empty string or an exception. A
  /// null key is passed straight to Dictionary.TryGetValue, which throws ArgumentNullException. The
  /// result is not formatted, so "Card_Title" in English returns "Drive {0}" with the placeholder
  /// still in place.
  /// </summary>
  public string GetString(string key)
  {
    // This ordinal comparison works only because the field holds the normalized uppercase code.
    // Every value other than "EN" takes the Polish-only path further down.
    if (this._currentLanguage == "EN")
    {
      // The first lookup uses the English table. On a hit, the value is returned without ever
      // touching the Polish table. For example, with language "EN", "Understood" gives "Got it".
      if (!EnStrings.TryGetValue(key, out var value))
      {
        // This fallback runs only in English mode, when the key is absent from the English table.
        // The out variable from the failed English lookup is reused and overwritten here, so the
        // value returned below comes from the Polish table. When both tables miss, the key string
        // itself is returned.
        if (!PlStrings.TryGetValue(key, out value))
          return key;
        // Reached only for a key that exists in the Polish table but not in the English one. An
        // English-language screen then shows Polish text for that entry.
        return value;
      }
      // Normal English result, reached whenever the English table contains the key, whatever the
      // Polish table holds.
      return value;
    }
    // Polish mode has no secondary table. A key missing from the Polish table returns the key
    // unchanged, even if the English table happens to contain it. For example, a key defined only
    // in the English dictionary would show as its raw name when the language is "PL".
    if (!PlStrings.TryGetValue(key, out var str))
      return key;
    // Returns the Polish template as stored, so any placeholders such as {0} in "Dysk {0}" are
    // still in place and must be filled by the caller.
    return str;
  }
}

/*
 * Builds a fixed catalogue of WPF bitmap images that the rest of the program reads through public
 * static readonly fields. Each field initializer calls GetImage with a size subfolder constant and
 * a file name. GetImage joins these behind the pack URI base in VERZEICHNIS and wraps the result
 * in a BitmapImage. All images are created once, while the class is initialized, and every reader
 * of a field gets that same instance. When the subfolder or the file name is null or empty,
 * GetImage returns a 16x16 placeholder image instead.
 */
using System;
using System.Windows.Media;

namespace GalneLor.Resources.Resources;

/// <summary>
/// The class holds no state besides these fields. Being static, it cannot be instantiated, and
/// readonly stops the fields from being reassigned after initialization. The ImageSource objects
/// themselves are not frozen by this code, so they stay DispatcherObjects bound to the thread that
/// first touched the class, and other threads should not read their properties.
/// </summary>
public static class AOUImgResources
{
    /// <summary>
    /// Pack URI for a resource compiled into the GalneLor.Resources assembly. The "application:,,,"
    /// authority and the ";component/" part belong to the WPF pack syntax. Every image below must
    /// be in this assembly's Images folder and built as a resource, or its URI cannot be resolved.
    /// The trailing "/" is needed because GetImage appends the subfolder without adding a
    /// separator.
    /// </summary>
    private const string VERZEICHNIS = "pack://application:,,,/GalneLor.Resources;component/Images/";

    // 16 x 16
    private const string VERZ16x16 = "16x16/";

    // 24 x 24
    private const string VERZ24x24 = "24x24/";

    // 48 x 48
    private const string VERZ48x48 = "48x48/";

    /// <summary>
    /// Field initializers run once, in textual order, no later than the first access to any field.
    /// The path pieces GetImage uses are const and compiled into each call, so reordering the
    /// fields cannot leave an unset prefix. ImgGalneLor is the only 16x16 field without a Small
    /// suffix.
    /// </summary>
    public static readonly ImageSource ImgGalneLor = GetImage(VERZ16x16, "GalneLor.png");

    // Basis
    public static readonly ImageSource ImgWizard = GetImage(VERZ24x24, "BildWizard.png");
    /// <summary>
    /// ImgDefault names the same file as GetImage's placeholder but takes it from the 24x24 folder,
    /// so it is a separate object at a different size from what GetImage substitutes for empty
    /// arguments.
    /// </summary>
    public static readonly ImageSource ImgDefault = GetImage(VERZ24x24, "picture-help.png");
    /// <summary>
    /// A plain field and its Big partner pass the same file name with different folders, so the
    /// file must exist in both 24x24 and 48x48 for both fields to resolve.
    /// </summary>
    public static readonly ImageSource ImgDefaultBig = GetImage(VERZ48x48, "picture-help.png");

    /// <summary>
    /// ImgLizenzierung and ImgLizenzAktiv load different files, certificate.png and
    /// certificate-coins.png, so each field can be changed without affecting the other.
    /// </summary>
    public static readonly ImageSource ImgLizenzierung = GetImage(VERZ24x24, "certificate.png");
    public static readonly ImageSource ImgLizenzierungBig = GetImage(VERZ48x48, "certificate.png");
    /// <summary>
    /// Each call to GetImage builds a new BitmapImage, even for a file name already used elsewhere
    /// in the class. Two fields therefore never share one object, even when their URIs are equal.
    /// </summary>
    public static readonly ImageSource ImgLizenzAktiv = GetImage(VERZ24x24, "certificate-coins.png");
    public static readonly ImageSource ImgLizenzAktivBig = GetImage(VERZ48x48, "certificate-coins.png");

    /// <summary>
    /// Uses the certificate-delay.png file in both sizes. Like the other licence images, it sits in
    /// the shared 24x24 and 48x48 folders rather than in a folder of its own.
    /// </summary>
    public static readonly ImageSource ImgLizenzTest = GetImage(VERZ24x24, "certificate-delay.png");
    public static readonly ImageSource ImgLizenzTestBig = GetImage(VERZ48x48, "certificate-delay.png");

    /// <summary>
    /// The licence-transfer pair uses computers-export.png. ImgDatenaustausch further down uses
    /// computers.png, a different file.
    /// </summary>
    public static readonly ImageSource ImgLizenzUebertragen = GetImage(VERZ24x24, "computers-export.png");
    public static readonly ImageSource ImgLizenzUebertragenBig = GetImage(VERZ48x48, "computers-export.png");

    /// <summary>
    /// ImgLizenzierungLoginBig exists only in 48x48; no 24x24 field loads user_symbol_grey.png.
    /// </summary>
    public static readonly ImageSource ImgLizenzierungLoginBig = GetImage(VERZ48x48, "user_symbol_grey.png");
    /// <summary>
    /// The licence-user pair loads certificate-customer.png in both sizes.
    /// </summary>
    public static readonly ImageSource ImgLizenzierungBenutzer = GetImage(VERZ24x24, "certificate-customer.png");
    public static readonly ImageSource ImgLizenzierungBenutzerBig = GetImage(VERZ48x48, "certificate-customer.png");
    /// <summary>
    /// Activating and deactivating a computer each have only a 24x24 field. Managing a computer and
    /// the plain computer image, just below, come in both sizes.
    /// </summary>
    public static readonly ImageSource ImgComputerAktivieren = GetImage(VERZ24x24, "computer-add.png");
    public static readonly ImageSource ImgComputerDeaktivieren = GetImage(VERZ24x24, "computer-remove.png");
    public static readonly ImageSource ImgComputerVerwalten = GetImage(VERZ24x24, "computer-edit.png");
    public static readonly ImageSource ImgComputerVerwaltenBig = GetImage(VERZ48x48, "computer-edit.png");
    /// <summary>
    /// computer.png is the base file of a family whose suffixes, such as -add, -remove, -edit and
    /// -ok, are each a separate resource file.
    /// </summary>
    public static readonly ImageSource ImgComputer = GetImage(VERZ24x24, "computer.png");
    public static readonly ImageSource ImgComputerBig = GetImage(VERZ48x48, "computer.png");

    /// <summary>
    /// From here the section covers general actions. Each pair again reads one file name from two
    /// size folders.
    /// </summary>
    public static readonly ImageSource ImgFensterSchliessen = GetImage(VERZ24x24, "close_window.png");
    public static readonly ImageSource ImgFensterSchliessenBig = GetImage(VERZ48x48, "close_window.png");
    /// <summary>
    /// ImgAbbruch and ImgFehler both load delete_button_error.png from 24x24 as two separate
    /// objects. Replacing that file changes the cancel image and the error image at the same time,
    /// and the 48x48 pair behaves the same way.
    /// </summary>
    public static readonly ImageSource ImgAbbruch = GetImage(VERZ24x24, "delete_button_error.png");
    public static readonly ImageSource ImgAbbruchBig = GetImage(VERZ48x48, "delete_button_error.png");
    /// <summary>
    /// Save and refresh use save.png and refresh_update.png, each in 24x24 and 48x48.
    /// </summary>
    public static readonly ImageSource ImgSpeichern = GetImage(VERZ24x24, "save.png");
    public static readonly ImageSource ImgSpeichernBig = GetImage(VERZ48x48, "save.png");
    public static readonly ImageSource ImgAktualisieren = GetImage(VERZ24x24, "refresh_update.png");
    public static readonly ImageSource ImgAktualisierenBig = GetImage(VERZ48x48, "refresh_update.png");
    /// <summary>
    /// ImgZuruecksetzen and ImgDrehen90Rechts load different files from one rotate family. The
    /// rotate image has no 48x48 field.
    /// </summary>
    public static readonly ImageSource ImgZuruecksetzen = GetImage(VERZ24x24, "reload_rotate.png");
    public static readonly ImageSource ImgZuruecksetzenBig = GetImage(VERZ48x48, "reload_rotate.png");
    public static readonly ImageSource ImgDrehen90Rechts = GetImage(VERZ24x24, "reload_rotate_rigth.png");
    /// <summary>
    /// Zoom and stop each have a 24x24 and 48x48 pair built from one file name.
    /// </summary>
    public static readonly ImageSource ImgZoom = GetImage(VERZ24x24, "zoom.png");
    public static readonly ImageSource ImgZoomBig = GetImage(VERZ48x48, "zoom.png");
    public static readonly ImageSource ImgStop = GetImage(VERZ24x24, "stop.png");
    public static readonly ImageSource ImgStopBig = GetImage(VERZ48x48, "stop.png");
    /// <summary>
    /// ImgOK and ImgOKKnopf load different files, ok.png and ok_button.png. Only the button variant
    /// also has a 16x16 field.
    /// </summary>
    public static readonly ImageSource ImgOK = GetImage(VERZ24x24, "ok.png");
    public static readonly ImageSource ImgOKBig = GetImage(VERZ48x48, "ok.png");
    /// <summary>
    /// This and the following triples load one file from all three folders, so that file has to
    /// exist in 16x16, 24x24 and 48x48.
    /// </summary>
    public static readonly ImageSource ImgOKKnopfSmall = GetImage(VERZ16x16, "ok_button.png");
    public static readonly ImageSource ImgOKKnopf = GetImage(VERZ24x24, "ok_button.png");
    public static readonly ImageSource ImgOKKnopfBig = GetImage(VERZ48x48, "ok_button.png");
    /// <summary>
    /// The calculator triple follows the Small, plain and Big order of the OK-button triple above.
    /// </summary>
    public static readonly ImageSource ImgRechnerSmall = GetImage(VERZ16x16, "calculator.png");
    public static readonly ImageSource ImgRechner = GetImage(VERZ24x24, "calculator.png");
    public static readonly ImageSource ImgRechnerBig = GetImage(VERZ48x48, "calculator.png");
    /// <summary>
    /// The error triple reuses delete_button_error.png, the file already loaded by ImgAbbruch and
    /// ImgAbbruchBig. The 16x16 copy is used only here.
    /// </summary>
    public static readonly ImageSource ImgFehlerSmall = GetImage(VERZ16x16, "delete_button_error.png");
    public static readonly ImageSource ImgFehler = GetImage(VERZ24x24, "delete_button_error.png");
    public static readonly ImageSource ImgFehlerBig = GetImage(VERZ48x48, "delete_button_error.png");
    /// <summary>
    /// The warning and information triples each load one file in all three sizes.
    /// </summary>
    public static readonly ImageSource ImgWarnungSmall = GetImage(VERZ16x16, "warning.png");
    public static readonly ImageSource ImgWarnung = GetImage(VERZ24x24, "warning.png");
    public static readonly ImageSource ImgWarnungBig = GetImage(VERZ48x48, "warning.png");
    public static readonly ImageSource ImgInformationSmall = GetImage(VERZ16x16, "info.png");
    public static readonly ImageSource ImgInformation = GetImage(VERZ24x24, "info.png");
    public static readonly ImageSource ImgInformationBig = GetImage(VERZ48x48, "info.png");
    /// <summary>
    /// ImgAufgabe is the base of the task family; the add, edit, delete, move, error and warn
    /// variants follow later in the Lohn section.
    /// </summary>
    public static readonly ImageSource ImgAufgabeSmall = GetImage(VERZ16x16, "task.png");
    public static readonly ImageSource ImgAufgabe = GetImage(VERZ24x24, "task.png");
    public static readonly ImageSource ImgAufgabeBig = GetImage(VERZ48x48, "task.png");
    /// <summary>
    /// ImgKonfiguration loads gear.png, while the processing images below load gears.png and
    /// gear-warn.png, three distinct files.
    /// </summary>
    public static readonly ImageSource ImgKonfiguration = GetImage(VERZ24x24, "gear.png");
    public static readonly ImageSource ImgKonfigurationBig = GetImage(VERZ48x48, "gear.png");
    /// <summary>
    /// The in-progress triple needs gears.png in all three folders.
    /// </summary>
    public static readonly ImageSource ImgInVerarbeitungSmall = GetImage(VERZ16x16, "gears.png");
    public static readonly ImageSource ImgInVerarbeitung = GetImage(VERZ24x24, "gears.png");
    public static readonly ImageSource ImgInVerarbeitungBig = GetImage(VERZ48x48, "gears.png");
    /// <summary>
    /// The processing-warning pair has no 16x16 field.
    /// </summary>
    public static readonly ImageSource ImgVerarbeitungWarnung = GetImage(VERZ24x24, "gear-warn.png");
    public static readonly ImageSource ImgVerarbeitungWarnungBig = GetImage(VERZ48x48, "gear-warn.png");
    /// <summary>
    /// The show-password pair loads light_on.png in 24x24 and 48x48.
    /// </summary>
    public static readonly ImageSource ImgShowKennwort = GetImage(VERZ24x24, "light_on.png");
    public static readonly ImageSource ImgShowKennwortBig = GetImage(VERZ48x48, "light_on.png");
    /// <summary>
    /// Copy, open folder and browse each have a 24x24 and 48x48 pair. Browse uses
    /// folder_open-search.png, a separate file from folder_open.png.
    /// </summary>
    public static readonly ImageSource ImgKopieren = GetImage(VERZ24x24, "clipboard_copy.png");
    public static readonly ImageSource ImgKopierenBig = GetImage(VERZ48x48, "clipboard_copy.png");
    public static readonly ImageSource ImgOrdnerOeffnen = GetImage(VERZ24x24, "folder_open.png");
    public static readonly ImageSource ImgOrdnerOeffnenBig = GetImage(VERZ48x48, "folder_open.png");
    public static readonly ImageSource ImgDurchsuchen = GetImage(VERZ24x24, "folder_open-search.png");
    public static readonly ImageSource ImgDurchsuchenBig = GetImage(VERZ48x48, "folder_open-search.png");
    /// <summary>
    /// The help triple loads help.png, not picture-help.png, the file used by ImgDefault and the
    /// placeholder.
    /// </summary>
    public static readonly ImageSource ImgHilfeSmall = GetImage(VERZ16x16, "help.png");
    public static readonly ImageSource ImgHilfe = GetImage(VERZ24x24, "help.png");
    public static readonly ImageSource ImgHilfeBig = GetImage(VERZ48x48, "help.png");
    /// <summary>
    /// ImgArrowRight loads arrow_right.png. The four navigation pairs below use the nav_blue_*
    /// files for left, right, up and bottom.
    /// </summary>
    public static readonly ImageSource ImgArrowRight = GetImage(VERZ24x24, "arrow_right.png");
    public static readonly ImageSource ImgArrowRightBig = GetImage(VERZ48x48, "arrow_right.png");
    /// <summary>
    /// Back and forward use nav_blue_left.png and nav_blue_right.png, so they are separate files
    /// from arrow_right.png.
    /// </summary>
    public static readonly ImageSource ImgZurueck = GetImage(VERZ24x24, "nav_blue_left.png");
    public static readonly ImageSource ImgZurueckBig = GetImage(VERZ48x48, "nav_blue_left.png");
    public static readonly ImageSource ImgWeiter = GetImage(VERZ24x24, "nav_blue_right.png");
    public static readonly ImageSource ImgWeiterBig = GetImage(VERZ48x48, "nav_blue_right.png");
    /// <summary>
    /// Up and down complete the navigation set, each in two sizes.
    /// </summary>
    public static readonly ImageSource ImgOben = GetImage(VERZ24x24, "nav_blue_up.png");
    public static readonly ImageSource ImgObenBig = GetImage(VERZ48x48, "nav_blue_up.png");
    public static readonly ImageSource ImgUnten = GetImage(VERZ24x24, "nav_blue_bottom.png");
    public static readonly ImageSource ImgUntenBig = GetImage(VERZ48x48, "nav_blue_bottom.png");

    /// <summary>
    /// Print and print preview use print.png and print_preview.png. The print error and print OK
    /// variants appear near the end of the class.
    /// </summary>
    public static readonly ImageSource ImgDrucken = GetImage(VERZ24x24, "print.png");
    public static readonly ImageSource ImgDruckenBig = GetImage(VERZ48x48, "print.png");
    public static readonly ImageSource ImgDruckvorschau = GetImage(VERZ24x24, "print_preview.png");
    public static readonly ImageSource ImgDruckvorschauBig = GetImage(VERZ48x48, "print_preview.png");

    /// <summary>
    /// ImgTextNeu loads report-add.png, which comes from a different base name than the
    /// report_open-* files used by the report fields below.
    /// </summary>
    public static readonly ImageSource ImgTextNeu = GetImage(VERZ24x24, "report-add.png");
    public static readonly ImageSource ImgTextNeuBig = GetImage(VERZ48x48, "report-add.png");

    /// <summary>
    /// The report group pairs report_open.png with its -add, -edit, -delete and -error variants,
    /// each in two sizes.
    /// </summary>
    public static readonly ImageSource ImgReport = GetImage(VERZ24x24, "report_open.png");
    public static readonly ImageSource ImgReportBig = GetImage(VERZ48x48, "report_open.png");
    public static readonly ImageSource ImgReportNeu = GetImage(VERZ24x24, "report_open-add.png");
    public static readonly ImageSource ImgReportNeuBig = GetImage(VERZ48x48, "report_open-add.png");
    public static readonly ImageSource ImgReportAendern = GetImage(VERZ24x24, "report_open-edit.png");
    public static readonly ImageSource ImgReportAendernBig = GetImage(VERZ48x48, "report_open-edit.png");
    public static readonly ImageSource ImgReportLoeschen = GetImage(VERZ24x24, "report_open-delete.png");
    public static readonly ImageSource ImgReportLoeschenBig = GetImage(VERZ48x48, "report_open-delete.png");
    public static readonly ImageSource ImgReportFehler = GetImage(VERZ24x24, "report_open-error.png");
    public static readonly ImageSource ImgReportFehlerBig = GetImage(VERZ48x48, "report_open-error.png");

    /// <summary>
    /// The take-over pair loads list-arrow_left.png in both sizes.
    /// </summary>
    public static readonly ImageSource ImgUebernehmen = GetImage(VERZ24x24, "list-arrow_left.png");
    public static readonly ImageSource ImgUebernehmenBig = GetImage(VERZ48x48, "list-arrow_left.png");

    /// <summary>
    /// The calendar group uses calendar_selection_day.png and the add, edit and delete files.
    /// Employee and OK calendar variants come later.
    /// </summary>
    public static readonly ImageSource ImgKalenderJahr = GetImage(VERZ24x24, "calendar_selection_day.png");
    public static readonly ImageSource ImgKalenderJahrBig = GetImage(VERZ48x48, "calendar_selection_day.png");
    public static readonly ImageSource ImgKalenderJahrNeu = GetImage(VERZ24x24, "calendar-add.png");
    public static readonly ImageSource ImgKalenderJahrNeuBig = GetImage(VERZ48x48, "calendar-add.png");
    public static readonly ImageSource ImgKalenderJahrAendern = GetImage(VERZ24x24, "calendar-edit.png");
    public static readonly ImageSource ImgKalenderJahrAendernBig = GetImage(VERZ48x48, "calendar-edit.png");
    public static readonly ImageSource ImgKalenderJahrLoeschen = GetImage(VERZ24x24, "calendar-delete.png");
    public static readonly ImageSource ImgKalenderJahrLoeschenBig = GetImage(VERZ48x48, "calendar-delete.png");

    // Lohn
    // ----
    public static readonly ImageSource ImgMitarbeiter = GetImage(VERZ24x24, "customer.png");
    /// <summary>
    /// The employee family uses customer.png in all three sizes; the Small field is declared after
    /// the Big one, but declaration order has no effect on which folder is read.
    /// </summary>
    public static readonly ImageSource ImgMitarbeiterBig = GetImage(VERZ48x48, "customer.png");
    public static readonly ImageSource ImgMitarbeiterSmall = GetImage(VERZ16x16, "customer.png");
    /// <summary>
    /// customer-add, -edit and -delete pair up the same way. The manual, error and OK employee
    /// variants appear further down.
    /// </summary>
    public static readonly ImageSource ImgMitarbeiterNeu = GetImage(VERZ24x24, "customer-add.png");
    public static readonly ImageSource ImgMitarbeiterNeuBig = GetImage(VERZ48x48, "customer-add.png");
    public static readonly ImageSource ImgMitarbeiterAendern = GetImage(VERZ24x24, "customer-edit.png");
    public static readonly ImageSource ImgMitarbeiterAendernBig = GetImage(VERZ48x48, "customer-edit.png");
    public static readonly ImageSource ImgMitarbeiterLoeschen = GetImage(VERZ24x24, "customer-delete.png");
    public static readonly ImageSource ImgMitarbeiterLoeschenBig = GetImage(VERZ48x48, "customer-delete.png");

    /// <summary>
    /// The employee master-data pair loads User_group.png. Pack URI lookup for resources generally
    /// ignores case, but keeping names matched exactly avoids surprises.
    /// </summary>
    public static readonly ImageSource ImgMitarbeiterstamm = GetImage(VERZ24x24, "User_group.png");
    public static readonly ImageSource ImgMitarbeiterstammBig = GetImage(VERZ48x48, "User_group.png");

    /// <summary>
    /// The entry and exit images load the clock*.png files. ImgArbeitsstaetteDetail and its
    /// variants load the same four file names from 24x24, so changing a clock file affects both
    /// groups.
    /// </summary>
    public static readonly ImageSource ImgEinAustritt = GetImage(VERZ24x24, "clock.png");
    public static readonly ImageSource ImgEinAustrittBig = GetImage(VERZ48x48, "clock.png");
    public static readonly ImageSource ImgEinAustrittNeu = GetImage(VERZ24x24, "clock-add.png");
    public static readonly ImageSource ImgEinAustrittNeuBig = GetImage(VERZ48x48, "clock-add.png");
    public static readonly ImageSource ImgEinAustrittAendern = GetImage(VERZ24x24, "clock-edit.png");
    public static readonly ImageSource ImgEinAustrittAendernBig = GetImage(VERZ48x48, "clock-edit.png");
    public static readonly ImageSource ImgEinAustrittLoeschen = GetImage(VERZ24x24, "clock-delete.png");
    public static readonly ImageSource ImgEinAustrittLoeschenBig = GetImage(VERZ48x48, "clock-delete.png");

    /// <summary>
    /// The child images use customers-* files, plural, which are separate resources from the
    /// customer-* files of the employee group.
    /// </summary>
    public static readonly ImageSource ImgKindNeu = GetImage(VERZ24x24, "customers-add.png");
    public static readonly ImageSource ImgKindNeuBig = GetImage(VERZ48x48, "customers-add.png");
    public static readonly ImageSource ImgKindAendern = GetImage(VERZ24x24, "customers-edit.png");
    public static readonly ImageSource ImgKindAendernBig = GetImage(VERZ48x48, "customers-edit.png");
    public static readonly ImageSource ImgKindLoeschen = GetImage(VERZ24x24, "customers-delete.png");
    public static readonly ImageSource ImgKindLoeschenBig = GetImage(VERZ48x48, "customers-delete.png");

    /// <summary>
    /// The advance-payment group uses bill.png and its variants. The cash-receipt pair loads
    /// bill-print.png.
    /// </summary>
    public static readonly ImageSource ImgVorschuss = GetImage(VERZ24x24, "bill.png");
    public static readonly ImageSource ImgVorschussBig = GetImage(VERZ48x48, "bill.png");
    public static readonly ImageSource ImgVorschussNeu = GetImage(VERZ24x24, "bill-add.png");
    public static readonly ImageSource ImgVorschussNeuBig = GetImage(VERZ48x48, "bill-add.png");
    public static readonly ImageSource ImgVorschussAendern = GetImage(VERZ24x24, "bill-edit.png");
    public static readonly ImageSource ImgVorschussAendernBig = GetImage(VERZ48x48, "bill-edit.png");
    public static readonly ImageSource ImgVorschussLoeschen = GetImage(VERZ24x24, "bill-delete.png");
    public static readonly ImageSource ImgVorschussLoeschenBig = GetImage(VERZ48x48, "bill-delete.png");
    public static readonly ImageSource ImgVorschussBarquittung = GetImage(VERZ24x24, "bill-print.png");
    public static readonly ImageSource ImgVorschussBarquittungBig = GetImage(VERZ48x48, "bill-print.png");

    /// <summary>
    /// These extend the task family begun by ImgAufgabe: add, edit, delete and move in two sizes
    /// each.
    /// </summary>
    public static readonly ImageSource ImgAufgabeNeu = GetImage(VERZ24x24, "task-add.png");
    public static readonly ImageSource ImgAufgabeNeuBig = GetImage(VERZ48x48, "task-add.png");
    public static readonly ImageSource ImgAufgabeAendern = GetImage(VERZ24x24, "task-edit.png");
    public static readonly ImageSource ImgAufgabeAendernBig = GetImage(VERZ48x48, "task-edit.png");
    public static readonly ImageSource ImgAufgabeLoeschen = GetImage(VERZ24x24, "task-delete.png");
    public static readonly ImageSource ImgAufgabeLoeschenBig = GetImage(VERZ48x48, "task-delete.png");
    public static readonly ImageSource ImgAufgabeVerschieben = GetImage(VERZ24x24, "task-arrow_right.png");
    public static readonly ImageSource ImgAufgabeVerschiebenBig = GetImage(VERZ48x48, "task-arrow_right.png");
    /// <summary>
    /// The task error and task warn sets are triples, so task-error.png and task-warn.png must also
    /// exist in 16x16.
    /// </summary>
    public static readonly ImageSource ImgAufgabeFehler = GetImage(VERZ24x24, "task-error.png");
    public static readonly ImageSource ImgAufgabeFehlerBig = GetImage(VERZ48x48, "task-error.png");
    public static readonly ImageSource ImgAufgabeFehlerSmall = GetImage(VERZ16x16, "task-error.png");
    public static readonly ImageSource ImgAufgabeWarnung = GetImage(VERZ24x24, "task-warn.png");
    public static readonly ImageSource ImgAufgabeWarnungBig = GetImage(VERZ48x48, "task-warn.png");
    public static readonly ImageSource ImgAufgabeWarnungSmall = GetImage(VERZ16x16, "task-warn.png");
    /// <summary>
    /// The company triple loads company.png from all three folders.
    /// </summary>
    public static readonly ImageSource ImgUnternehmen = GetImage(VERZ24x24, "company.png");
    public static readonly ImageSource ImgUnternehmenBig = GetImage(VERZ48x48, "company.png");
    public static readonly ImageSource ImgUnternehmenSmall = GetImage(VERZ16x16, "company.png");

    /// <summary>
    /// The source-tax add, edit and delete fields load the same account_book-* files as the
    /// booking-voucher add, edit and delete fields further down, so those files serve both groups.
    /// </summary>
    public static readonly ImageSource ImgQuellensteuer = GetImage(VERZ24x24, "account_book-coins.png");
    public static readonly ImageSource ImgQuellensteuerBig = GetImage(VERZ48x48, "account_book-coins.png");
    public static readonly ImageSource ImgQuellensteuerNeu = GetImage(VERZ24x24, "account_book-add.png");
    public static readonly ImageSource ImgQuellensteuerNeuBig = GetImage(VERZ48x48, "account_book-add.png");
    public static readonly ImageSource ImgQuellensteuerAendern = GetImage(VERZ24x24, "account_book-edit.png");
    public static readonly ImageSource ImgQuellensteuerAendernBig = GetImage(VERZ48x48, "account_book-edit.png");
    public static readonly ImageSource ImgQuellensteuerLoeschen = GetImage(VERZ24x24, "account_book-delete.png");
    public static readonly ImageSource ImgQuellensteuerLoeschenBig = GetImage(VERZ48x48, "account_book-delete.png");

    /// <summary>
    /// Importing and deleting tariffs use address_book-import.png and address_book-delete.png. The
    /// multiple-payment fields later load address_book.png and address_book-ok.png, the unsuffixed
    /// files of the same family.
    /// </summary>
    public static readonly ImageSource ImgQuellensteuerTarifeEinlesen = GetImage(VERZ24x24, "address_book-import.png");
    public static readonly ImageSource ImgQuellensteuerTarifeEinlesenBig = GetImage(VERZ48x48, "address_book-import.png");
    public static readonly ImageSource ImgQuellensteuerTarifeLoeschen = GetImage(VERZ24x24, "address_book-delete.png");
    public static readonly ImageSource ImgQuellensteuerTarifeLoeschenBig = GetImage(VERZ48x48, "address_book-delete.png");
    /// <summary>
    /// The ELM corrections pair loads account_book-internet.png in two sizes.
    /// </summary>
    public static readonly ImageSource ImgQuellensteuerKorrekturenELM = GetImage(VERZ24x24, "account_book-internet.png");
    public static readonly ImageSource ImgQuellensteuerKorrekturenELMBig = GetImage(VERZ48x48, "account_book-internet.png");

    /// <summary>
    /// ImgFinanzInstitutKonto and ImgBuchungsbeleg both load account_book.png, each as its own
    /// object.
    /// </summary>
    public static readonly ImageSource ImgFinanzInstitutKonto = GetImage(VERZ24x24, "account_book.png");
    public static readonly ImageSource ImgFinanzInstitutKontoBig = GetImage(VERZ48x48, "account_book.png");
    /// <summary>
    /// The standard-account pair loads account_book-ok.png.
    /// </summary>
    public static readonly ImageSource ImgFinanzInstitutKontoStandard = GetImage(VERZ24x24, "account_book-ok.png");
    public static readonly ImageSource ImgFinanzInstitutKontoStandardBig = GetImage(VERZ48x48, "account_book-ok.png");
    /// <summary>
    /// The financial-institution group uses bank.png with its -add, -edit and -delete variants.
    /// </summary>
    public static readonly ImageSource ImgFinanzInstitut = GetImage(VERZ24x24, "bank.png");
    public static readonly ImageSource ImgFinanzInstitutBig = GetImage(VERZ48x48, "bank.png");
    public static readonly ImageSource ImgFinanzInstitutNeu = GetImage(VERZ24x24, "bank-add.png");
    public static readonly ImageSource ImgFinanzInstitutNeuBig = GetImage(VERZ48x48, "bank-add.png");
    public static readonly ImageSource ImgFinanzInstitutAendern = GetImage(VERZ24x24, "bank-edit.png");
    public static readonly ImageSource ImgFinanzInstitutAendernBig = GetImage(VERZ48x48, "bank-edit.png");
    public static readonly ImageSource ImgFinanzInstitutLoeschen = GetImage(VERZ24x24, "bank-delete.png");
    public static readonly ImageSource ImgFinanzInstitutLoeschenBig = GetImage(VERZ48x48, "bank-delete.png");
    /// <summary>
    /// The undetermined-institution images form a triple, so bank-help.png must be present in 16x16
    /// as well.
    /// </summary>
    public static readonly ImageSource ImgFinanzInstitutUnbestimmt = GetImage(VERZ24x24, "bank-help.png");
    public static readonly ImageSource ImgFinanzInstitutUnbestimmtBig = GetImage(VERZ48x48, "bank-help.png");
    public static readonly ImageSource ImgFinanzInstitutUnbestimmtSmall = GetImage(VERZ16x16, "bank-help.png");

    /// <summary>
    /// The payout states each map to one bank-* file. Ignore has two sizes, while pending, payment
    /// order, pending cash and done are triples.
    /// </summary>
    public static readonly ImageSource ImgAuszahlungIgnorieren = GetImage(VERZ24x24, "bank-option.png");
    public static readonly ImageSource ImgAuszahlungIgnorierenBig = GetImage(VERZ48x48, "bank-option.png");
    /// <summary>
    /// bank-to_customer.png is also loaded by ImgZahlungslauf and ImgZahlungslaufBig, which use the
    /// same 24x24 and 48x48 folders.
    /// </summary>
    public static readonly ImageSource ImgAuszahlungPendent = GetImage(VERZ24x24, "bank-to_customer.png");
    public static readonly ImageSource ImgAuszahlungPendentBig = GetImage(VERZ48x48, "bank-to_customer.png");
    public static readonly ImageSource ImgAuszahlungPendentSmall = GetImage(VERZ16x16, "bank-to_customer.png");
    public static readonly ImageSource ImgAuszahlungZahlungsauftrag = GetImage(VERZ24x24, "bank-to_bank.png");
    public static readonly ImageSource ImgAuszahlungZahlungsauftragBig = GetImage(VERZ48x48, "bank-to_bank.png");
    public static readonly ImageSource ImgAuszahlungZahlungsauftragSmall = GetImage(VERZ16x16, "bank-to_bank.png");
    public static readonly ImageSource ImgAuszahlungPendentBar = GetImage(VERZ24x24, "bank-coins.png");
    public static readonly ImageSource ImgAuszahlungPendentBarBig = GetImage(VERZ48x48, "bank-coins.png");
    public static readonly ImageSource ImgAuszahlungPendentBarSmall = GetImage(VERZ16x16, "bank-coins.png");
    public static readonly ImageSource ImgAuszahlungErledigt = GetImage(VERZ24x24, "bank-ok.png");
    public static readonly ImageSource ImgAuszahlungErledigtBig = GetImage(VERZ48x48, "bank-ok.png");
    public static readonly ImageSource ImgAuszahlungErledigtSmall = GetImage(VERZ16x16, "bank-ok.png");
    /// <summary>
    /// The browser-start pair loads bank-internet.png, with no 16x16 field.
    /// </summary>
    public static readonly ImageSource ImgAuszahlungBrowserStart = GetImage(VERZ24x24, "bank-internet.png");
    public static readonly ImageSource ImgAuszahlungBrowserStartBig = GetImage(VERZ48x48, "bank-internet.png");

    /// <summary>
    /// The booking-voucher group reuses account_book.png and its add, edit and delete files from
    /// the groups above. Only the export, arrow_left and print variants are unique to this group.
    /// </summary>
    public static readonly ImageSource ImgBuchungsbeleg = GetImage(VERZ24x24, "account_book.png");
    public static readonly ImageSource ImgBuchungsbelegBig = GetImage(VERZ48x48, "account_book.png");
    public static readonly ImageSource ImgBuchungsbelegNeu = GetImage(VERZ24x24, "account_book-add.png");
    public static readonly ImageSource ImgBuchungsbelegNeuBig = GetImage(VERZ48x48, "account_book-add.png");
    public static readonly ImageSource ImgBuchungsbelegAendern = GetImage(VERZ24x24, "account_book-edit.png");
    public static readonly ImageSource ImgBuchungsbelegAendernBig = GetImage(VERZ48x48, "account_book-edit.png");
    public static readonly ImageSource ImgBuchungsbelegLoeschen = GetImage(VERZ24x24, "account_book-delete.png");
    public static readonly ImageSource ImgBuchungsbelegLoeschenBig = GetImage(VERZ48x48, "account_book-delete.png");
    public static readonly ImageSource ImgBuchungsbelegBuchen = GetImage(VERZ24x24, "account_book-export.png");
    public static readonly ImageSource ImgBuchungsbelegBuchenBig = GetImage(VERZ48x48, "account_book-export.png");
    public static readonly ImageSource ImgBuchungsbelegZurueckHolen = GetImage(VERZ24x24, "account_book-arrow_left.png");
    public static readonly ImageSource ImgBuchungsbelegZurueckHolenBig = GetImage(VERZ48x48, "account_book-arrow_left.png");
    public static readonly ImageSource ImgBuchungsbelegDruck = GetImage(VERZ24x24, "account_book-print.png");
    public static readonly ImageSource ImgBuchungsbelegDruckBig = GetImage(VERZ48x48, "account_book-print.png");

    /// <summary>
    /// The workplace group uses shop.png and its add, edit and delete variants in two sizes.
    /// </summary>
    public static readonly ImageSource ImgArbeitsstaette = GetImage(VERZ24x24, "shop.png");
    public static readonly ImageSource ImgArbeitsstaetteBig = GetImage(VERZ48x48, "shop.png");
    public static readonly ImageSource ImgArbeitsstaetteNeu = GetImage(VERZ24x24, "shop-add.png");
    public static readonly ImageSource ImgArbeitsstaetteNeuBig = GetImage(VERZ48x48, "shop-add.png");
    public static readonly ImageSource ImgArbeitsstaetteAendern = GetImage(VERZ24x24, "shop-edit.png");
    public static readonly ImageSource ImgArbeitsstaetteAendernBig = GetImage(VERZ48x48, "shop-edit.png");
    public static readonly ImageSource ImgArbeitsstaetteLoeschen = GetImage(VERZ24x24, "shop-delete.png");
    public static readonly ImageSource ImgArbeitsstaetteLoeschenBig = GetImage(VERZ48x48, "shop-delete.png");

    /// <summary>
    /// The four workplace-detail fields exist only in 24x24 and load the same clock files as the
    /// entry and exit group.
    /// </summary>
    public static readonly ImageSource ImgArbeitsstaetteDetail = GetImage(VERZ24x24, "clock.png");
    public static readonly ImageSource ImgArbeitsstaetteDetailNeu = GetImage(VERZ24x24, "clock-add.png");
    public static readonly ImageSource ImgArbeitsstaetteDetailAendern = GetImage(VERZ24x24, "clock-edit.png");
    public static readonly ImageSource ImgArbeitsstaetteDetailLoeschen = GetImage(VERZ24x24, "clock-delete.png");

    /// <summary>
    /// The insurance group uses contract.png and its -add, -edit, -delete, -ok and -warn files.
    /// contract-coins.png, used by the source-tax statement fields, is a separate file.
    /// </summary>
    public static readonly ImageSource ImgVersicherung = GetImage(VERZ24x24, "contract.png");
    public static readonly ImageSource ImgVersicherungBig = GetImage(VERZ48x48, "contract.png");
    public static readonly ImageSource ImgVersicherungNeu = GetImage(VERZ24x24, "contract-add.png");
    public static readonly ImageSource ImgVersicherungNeuBig = GetImage(VERZ48x48, "contract-add.png");
    public static readonly ImageSource ImgVersicherungAendern = GetImage(VERZ24x24, "contract-edit.png");
    public static readonly ImageSource ImgVersicherungAendernBig = GetImage(VERZ48x48, "contract-edit.png");
    public static readonly ImageSource ImgVersicherungLoeschen = GetImage(VERZ24x24, "contract-delete.png");
    public static readonly ImageSource ImgVersicherungLoeschenBig = GetImage(VERZ48x48, "contract-delete.png");
    public static readonly ImageSource ImgVersicherungOK = GetImage(VERZ24x24, "contract-ok.png");
    public static readonly ImageSource ImgVersicherungOKBig = GetImage(VERZ48x48, "contract-ok.png");
    public static readonly ImageSource ImgVersicherungWarnung = GetImage(VERZ24x24, "contract-warn.png");
    public static readonly ImageSource ImgVersicherungWarnungBig = GetImage(VERZ48x48, "contract-warn.png");

    /// <summary>
    /// The family-allowance group uses asset.png and its add, edit and delete files.
    /// </summary>
    public static readonly ImageSource ImgFamilienzulage = GetImage(VERZ24x24, "asset.png");
    public static readonly ImageSource ImgFamilienzulageBig = GetImage(VERZ48x48, "asset.png");
    public static readonly ImageSource ImgFamilienzulageNeu = GetImage(VERZ24x24, "asset-add.png");
    public static readonly ImageSource ImgFamilienzulageNeuBig = GetImage(VERZ48x48, "asset-add.png");
    public static readonly ImageSource ImgFamilienzulageAendern = GetImage(VERZ24x24, "asset-edit.png");
    public static readonly ImageSource ImgFamilienzulageAendernBig = GetImage(VERZ48x48, "asset-edit.png");
    public static readonly ImageSource ImgFamilienzulageLoeschen = GetImage(VERZ24x24, "asset-delete.png");
    public static readonly ImageSource ImgFamilienzulageLoeschenBig = GetImage(VERZ48x48, "asset-delete.png");

    /// <summary>
    /// The payroll-run assistant pair loads money_coins-to_customer.png.
    /// </summary>
    public static readonly ImageSource ImgLohnLaufAssistent = GetImage(VERZ24x24, "money_coins-to_customer.png");
    public static readonly ImageSource ImgLohnLaufAssistentBig = GetImage(VERZ48x48, "money_coins-to_customer.png");

    /// <summary>
    /// Payroll processing, editing and payment release use money_coins.png and its -edit and -ok
    /// files.
    /// </summary>
    public static readonly ImageSource ImgLohnverarbeitung = GetImage(VERZ24x24, "money_coins.png");
    public static readonly ImageSource ImgLohnverarbeitungBig = GetImage(VERZ48x48, "money_coins.png");
    public static readonly ImageSource ImgLohnverarbeitungAendern = GetImage(VERZ24x24, "money_coins-edit.png");
    public static readonly ImageSource ImgLohnverarbeitungAendernBig = GetImage(VERZ48x48, "money_coins-edit.png");
    public static readonly ImageSource ImgLohnverarbeitungFreigabeZahlung = GetImage(VERZ24x24, "money_coins-ok.png");
    public static readonly ImageSource ImgLohnverarbeitungFreigabeZahlungBig = GetImage(VERZ48x48, "money_coins-ok.png");

    /// <summary>
    /// Creating a multiple payment loads money_coins-delay.png, unlike the multiple-payment triples
    /// below, which load address_book files.
    /// </summary>
    public static readonly ImageSource ImgLohnabrechnungMehrfachzahlungErstellen = GetImage(VERZ24x24, "money_coins-delay.png");
    public static readonly ImageSource ImgLohnabrechnungMehrfachzahlungErstellenBig = GetImage(VERZ48x48, "money_coins-delay.png");

    /// <summary>
    /// order.png is also loaded by ImgAuswertung and ImgAuswertungBig, so the single-payment and
    /// evaluation images change together.
    /// </summary>
    public static readonly ImageSource ImgLohnabrechnungEinfachzahlung = GetImage(VERZ24x24, "order.png");
    public static readonly ImageSource ImgLohnabrechnungEinfachzahlungBig = GetImage(VERZ48x48, "order.png");
    public static readonly ImageSource ImgLohnabrechnungEinfachzahlungSmall = GetImage(VERZ16x16, "order.png");
    /// <summary>
    /// The single-payment OK triple loads order-ok.png from all three folders.
    /// </summary>
    public static readonly ImageSource ImgLohnabrechnungEinfachzahlungOK = GetImage(VERZ24x24, "order-ok.png");
    public static readonly ImageSource ImgLohnabrechnungEinfachzahlungOKBig = GetImage(VERZ48x48, "order-ok.png");
    public static readonly ImageSource ImgLohnabrechnungEinfachzahlungOKSmall = GetImage(VERZ16x16, "order-ok.png");

    /// <summary>
    /// The multiple-payment triples load address_book.png and address_book-ok.png in all three
    /// sizes.
    /// </summary>
    public static readonly ImageSource ImgLohnabrechnungMehrfachzahlung = GetImage(VERZ24x24, "address_book.png");
    public static readonly ImageSource ImgLohnabrechnungMehrfachzahlungBig = GetImage(VERZ48x48, "address_book.png");
    public static readonly ImageSource ImgLohnabrechnungMehrfachzahlungSmall = GetImage(VERZ16x16, "address_book.png");
    public static readonly ImageSource ImgLohnabrechnungMehrfachzahlungOK = GetImage(VERZ24x24, "address_book-ok.png");
    public static readonly ImageSource ImgLohnabrechnungMehrfachzahlungOKBig = GetImage(VERZ48x48, "address_book-ok.png");
    public static readonly ImageSource ImgLohnabrechnungMehrfachzahlungOKSmall = GetImage(VERZ16x16, "address_book-ok.png");

    /// <summary>
    /// The pre-entry group pairs money_coins-table.png with reset variants. Resetting everything, a
    /// row, an employee or a wage type each loads its own file.
    /// </summary>
    public static readonly ImageSource ImgLohnVorerfassung = GetImage(VERZ24x24, "money_coins-table.png");
    public static readonly ImageSource ImgLohnVorerfassungBig = GetImage(VERZ48x48, "money_coins-table.png");
    public static readonly ImageSource ImgLohnVorerfassungZurueckSetzen = GetImage(VERZ24x24, "money_coins-delete.png");
    public static readonly ImageSource ImgLohnVorerfassungZurueckSetzenBig = GetImage(VERZ48x48, "money_coins-delete.png");
    public static readonly ImageSource ImgLohnVorerfassungZeileZurueckSetzen = GetImage(VERZ24x24, "money_coins-import.png");
    public static readonly ImageSource ImgLohnVorerfassungZeileZurueckSetzenBig = GetImage(VERZ48x48, "money_coins-import.png");
    public static readonly ImageSource ImgLohnVorerfassungMitarbeiterZurueckSetzen = GetImage(VERZ24x24, "money_coins-customer.png");
    public static readonly ImageSource ImgLohnVorerfassungMitarbeiterZurueckSetzenBig = GetImage(VERZ48x48, "money_coins-customer.png");
    public static readonly ImageSource ImgLohnVorerfassungLohnartZurueckSetzen = GetImage(VERZ24x24, "money_coins-arrow_right.png");
    public static readonly ImageSource ImgLohnVorerfassungLohnartZurueckSetzenBig = GetImage(VERZ48x48, "money_coins-arrow_right.png");

    /// <summary>
    /// ImgZahlungslauf shares bank-to_customer.png with the pending-payout fields.
    /// </summary>
    public static readonly ImageSource ImgZahlungslauf = GetImage(VERZ24x24, "bank-to_customer.png");
    public static readonly ImageSource ImgZahlungslaufBig = GetImage(VERZ48x48, "bank-to_customer.png");

    public static readonly ImageSource ImgQuellensteuerAbrechung = GetImage(VERZ24x24, "contract-coins.png");
    public static readonly ImageSource ImgQuellensteuerAbrechnungBig = GetImage(VERZ48x48, "contract-coins.png");

    /// <summary>
    /// The periods pair loads history.png.
    /// </summary>
    public static readonly ImageSource ImgPerioden = GetImage(VERZ24x24, "history.png");
    public static readonly ImageSource ImgPeriodenBig = GetImage(VERZ48x48, "history.png");

    /// <summary>
    /// The wage-type group uses inventory-coins.png as its base. The delete and remove fields load
    /// inventory-delete.png and inventory-remove.png, two distinct files.
    /// </summary>
    public static readonly ImageSource ImgLohnart = GetImage(VERZ24x24, "inventory-coins.png");
    public static readonly ImageSource ImgLohnartBig = GetImage(VERZ48x48, "inventory-coins.png");
    public static readonly ImageSource ImgLohnartNeu = GetImage(VERZ24x24, "inventory-add.png");
    public static readonly ImageSource ImgLohnartNeuBig = GetImage(VERZ48x48, "inventory-add.png");
    public static readonly ImageSource ImgLohnartAendern = GetImage(VERZ24x24, "inventory-edit.png");
    public static readonly ImageSource ImgLohnartAendernBig = GetImage(VERZ48x48, "inventory-edit.png");
    public static readonly ImageSource ImgLohnartLoeschen = GetImage(VERZ24x24, "inventory-delete.png");
    public static readonly ImageSource ImgLohnartLoeschenBig = GetImage(VERZ48x48, "inventory-delete.png");
    public static readonly ImageSource ImgLohnartEntfernen = GetImage(VERZ24x24, "inventory-remove.png");
    public static readonly ImageSource ImgLohnartEntfernenBig = GetImage(VERZ48x48, "inventory-remove.png");

    /// <summary>
    /// The further master-data pair loads window_spreadsheet.png.
    /// </summary>
    public static readonly ImageSource ImgWeitereStammdaten = GetImage(VERZ24x24, "window_spreadsheet.png");
    public static readonly ImageSource ImgWeitereStammdatenBig = GetImage(VERZ48x48, "window_spreadsheet.png");

    /// <summary>
    /// Departments use archive.png and its variants. Groups below use group_2.png, while the women
    /// and men fields near the end use group_4.png and group_3.png.
    /// </summary>
    public static readonly ImageSource ImgAbteilung = GetImage(VERZ24x24, "archive.png");
    public static readonly ImageSource ImgAbteilungBig = GetImage(VERZ48x48, "archive.png");
    public static readonly ImageSource ImgAbteilungNeu = GetImage(VERZ24x24, "archive-add.png");
    public static readonly ImageSource ImgAbteilungNeuBig = GetImage(VERZ48x48, "archive-add.png");
    public static readonly ImageSource ImgAbteilungAendern = GetImage(VERZ24x24, "archive-edit.png");
    public static readonly ImageSource ImgAbteilungAendernBig = GetImage(VERZ48x48, "archive-edit.png");
    public static readonly ImageSource ImgAbteilungLoeschen = GetImage(VERZ24x24, "archive-delete.png");
    public static readonly ImageSource ImgAbteilungLoeschenBig = GetImage(VERZ48x48, "archive-delete.png");

    public static readonly ImageSource ImgGruppe = GetImage(VERZ24x24, "group_2.png");
    public static readonly ImageSource ImgGruppeBig = GetImage(VERZ48x48, "group_2.png");
    public static readonly ImageSource ImgGruppeNeu = GetImage(VERZ24x24, "group_2-add.png");
    public static readonly ImageSource ImgGruppeNeuBig = GetImage(VERZ48x48, "group_2-add.png");
    public static readonly ImageSource ImgGruppeAendern = GetImage(VERZ24x24, "group_2-edit.png");
    public static readonly ImageSource ImgGruppeAendernBig = GetImage(VERZ48x48, "group_2-edit.png");
    public static readonly ImageSource ImgGruppeLoeschen = GetImage(VERZ24x24, "group_2-delete.png");
    public static readonly ImageSource ImgGruppeLoeschenBig = GetImage(VERZ48x48, "group_2-delete.png");

    /// <summary>
    /// The language group uses comment.png and its add, edit and delete files.
    /// </summary>
    public static readonly ImageSource ImgSprache = GetImage(VERZ24x24, "comment.png");
    public static readonly ImageSource ImgSpracheBig = GetImage(VERZ48x48, "comment.png");
    public static readonly ImageSource ImgSpracheNeu = GetImage(VERZ24x24, "comment-add.png");
    public static readonly ImageSource ImgSpracheNeuBig = GetImage(VERZ48x48, "comment-add.png");
    public static readonly ImageSource ImgSpracheAendern = GetImage(VERZ24x24, "comment-edit.png");
    public static readonly ImageSource ImgSpracheAendernBig = GetImage(VERZ48x48, "comment-edit.png");
    public static readonly ImageSource ImgSpracheLoeschen = GetImage(VERZ24x24, "comment-delete.png");
    public static readonly ImageSource ImgSpracheLoeschenBig = GetImage(VERZ48x48, "comment-delete.png");

    /// <summary>
    /// The exchange-rate pair loads table_money.png.
    /// </summary>
    public static readonly ImageSource ImgWrgUmrechnnungKurs = GetImage(VERZ24x24, "table_money.png");
    public static readonly ImageSource ImgWrgUmrechnnungKursBig = GetImage(VERZ48x48, "table_money.png");

    /// <summary>
    /// The following fields each load a single file in two sizes, except the two backup fields at
    /// the end of this block.
    /// </summary>
    public static readonly ImageSource ImgZeit = GetImage(VERZ24x24, "customer-delay.png");
    public static readonly ImageSource ImgZeitBig = GetImage(VERZ48x48, "customer-delay.png");
    public static readonly ImageSource ImgFerien = GetImage(VERZ24x24, "picture-new.png");
    public static readonly ImageSource ImgFerienBig = GetImage(VERZ48x48, "picture-new.png");
    public static readonly ImageSource ImgPersDatensicherung = GetImage(VERZ24x24, "database-user.png");
    public static readonly ImageSource ImgPersDatensicherungBig = GetImage(VERZ48x48, "database-user.png");
    public static readonly ImageSource ImgDatenaustausch = GetImage(VERZ24x24, "computers.png");
    public static readonly ImageSource ImgDatenaustauschBig = GetImage(VERZ48x48, "computers.png");
    /// <summary>
    /// ImgBrirelio and its Big partner load network_application.png.
    /// </summary>
    public static readonly ImageSource ImgBrirelio = GetImage(VERZ24x24, "network_application.png");
    public static readonly ImageSource ImgBrirelioBig = GetImage(VERZ48x48, "network_application.png");
    /// <summary>
    /// Internal and external evaluations use order-import.png and order-export.png, which are
    /// separate from order.png.
    /// </summary>
    public static readonly ImageSource ImgAuswertungenIntern = GetImage(VERZ24x24, "order-import.png");
    public static readonly ImageSource ImgAuswertungenInternBig = GetImage(VERZ48x48, "order-import.png");
    public static readonly ImageSource ImgAuswertungenExtern = GetImage(VERZ24x24, "order-export.png");
    public static readonly ImageSource ImgAuswertungenExternBig = GetImage(VERZ48x48, "order-export.png");
    public static readonly ImageSource ImgAuswertung = GetImage(VERZ24x24, "order.png");
    public static readonly ImageSource ImgAuswertungBig = GetImage(VERZ48x48, "order.png");
    /// <summary>
    /// ImgDatensicherungErstellen has only a 24x24 field. ImgDatensicherungZurueckholen is read
    /// from the 48x48 folder although its name carries no size suffix, so its size depends on the
    /// folder argument, not the name.
    /// </summary>
    public static readonly ImageSource ImgDatensicherungErstellen = GetImage(VERZ24x24, "database-export.png");
    public static readonly ImageSource ImgDatensicherungZurueckholen = GetImage(VERZ48x48, "database-import.png");

    /// <summary>
    /// The chart-of-accounts pair uses book.png. The account add, edit and delete fields and the
    /// import pair below use the book-* variants.
    /// </summary>
    public static readonly ImageSource ImgKontenplan = GetImage(VERZ24x24, "book.png");
    public static readonly ImageSource ImgKontenplanBig = GetImage(VERZ48x48, "book.png");

    public static readonly ImageSource ImgKontoNeu = GetImage(VERZ24x24, "book-add.png");
    public static readonly ImageSource ImgKontoNeuBig = GetImage(VERZ48x48, "book-add.png");
    public static readonly ImageSource ImgKontoAendern = GetImage(VERZ24x24, "book-edit.png");
    public static readonly ImageSource ImgKontoAendernBig = GetImage(VERZ48x48, "book-edit.png");
    public static readonly ImageSource ImgKontoLoeschen = GetImage(VERZ24x24, "book-delete.png");
    public static readonly ImageSource ImgKontoLoeschenBig = GetImage(VERZ48x48, "book-delete.png");

    public static readonly ImageSource ImgKontoplanImportieren = GetImage(VERZ24x24, "book-import.png");
    public static readonly ImageSource ImgKontoplanImportierenBig = GetImage(VERZ48x48, "book-import.png");

    /// <summary>
    /// The e-mail group uses mail.png, mail-user.png and the mail add, edit and delete files, each
    /// in two sizes.
    /// </summary>
    public static readonly ImageSource ImgEMail = GetImage(VERZ24x24, "mail.png");
    public static readonly ImageSource ImgEMailBig = GetImage(VERZ48x48, "mail.png");
    public static readonly ImageSource ImgEMailBenutzer = GetImage(VERZ24x24, "mail-user.png");
    public static readonly ImageSource ImgEMailBenutzerBig = GetImage(VERZ48x48, "mail-user.png");
    public static readonly ImageSource ImgEMailNeu = GetImage(VERZ24x24, "mail-add.png");
    public static readonly ImageSource ImgEMailNeuBig = GetImage(VERZ48x48, "mail-add.png");
    public static readonly ImageSource ImgEMailAendern = GetImage(VERZ24x24, "mail-edit.png");
    public static readonly ImageSource ImgEMailAendernBig = GetImage(VERZ48x48, "mail-edit.png");
    public static readonly ImageSource ImgEMailLoeschen = GetImage(VERZ24x24, "mail-delete.png");
    public static readonly ImageSource ImgEMailLoeschenBig = GetImage(VERZ48x48, "mail-delete.png");
    /// <summary>
    /// E-mail templates use invoice.png and its variants. The inactive-default field loads
    /// invoice-delete2.png, a different file from invoice-delete.png used by the template delete
    /// field.
    /// </summary>
    public static readonly ImageSource ImgEMailVorlage = GetImage(VERZ24x24, "invoice.png");
    public static readonly ImageSource ImgEMailVorlageBig = GetImage(VERZ48x48, "invoice.png");
    public static readonly ImageSource ImgEMailVorlageNeu = GetImage(VERZ24x24, "invoice-add.png");
    public static readonly ImageSource ImgEMailVorlageNeuBig = GetImage(VERZ48x48, "invoice-add.png");
    public static readonly ImageSource ImgEMailVorlageAendern = GetImage(VERZ24x24, "invoice-edit.png");
    public static readonly ImageSource ImgEMailVorlageAendernBig = GetImage(VERZ48x48, "invoice-edit.png");
    public static readonly ImageSource ImgEMailVorlageLoeschen = GetImage(VERZ24x24, "invoice-delete.png");
    public static readonly ImageSource ImgEMailVorlageLoeschenBig = GetImage(VERZ48x48, "invoice-delete.png");
    public static readonly ImageSource ImgEMailVorlageDefaultAktiv = GetImage(VERZ24x24, "invoice-ok.png");
    public static readonly ImageSource ImgEMailVorlageDefaultAktivBig = GetImage(VERZ48x48, "invoice-ok.png");
    public static readonly ImageSource ImgEMailVorlageDefaultInaktiv = GetImage(VERZ24x24, "invoice-delete2.png");
    public static readonly ImageSource ImgEMailVorlageDefaultInaktivBig = GetImage(VERZ48x48, "invoice-delete2.png");
    /// <summary>
    /// The attachment pair loads attach.png.
    /// </summary>
    public static readonly ImageSource ImgEMailAnhang = GetImage(VERZ24x24, "attach.png");
    public static readonly ImageSource ImgEMailAnhangBig = GetImage(VERZ48x48, "attach.png");

    public static readonly ImageSource ImgTextDokument = GetImage(VERZ24x24, "document_text.png");
    public static readonly ImageSource ImgTextDokumentBig = GetImage(VERZ48x48, "document_text.png");

    /// <summary>
    /// The employee calendar and calendar OK pairs complete the calendar family started earlier.
    /// </summary>
    public static readonly ImageSource ImgKalenderMitarbeiter = GetImage(VERZ24x24, "calendar-user.png");
    public static readonly ImageSource ImgKalenderMitarbeiterBig = GetImage(VERZ48x48, "calendar-user.png");
    public static readonly ImageSource ImgKalenderOK = GetImage(VERZ24x24, "calendar-ok.png");
    public static readonly ImageSource ImgKalenderOKBig = GetImage(VERZ48x48, "calendar-ok.png");

    /// <summary>
    /// The print error and print OK pairs load print-error.png and print-ok.png.
    /// </summary>
    public static readonly ImageSource ImgDruckFehler = GetImage(VERZ24x24, "print-error.png");
    public static readonly ImageSource ImgDruckFehlerBig = GetImage(VERZ48x48, "print-error.png");
    public static readonly ImageSource ImgDruckOK = GetImage(VERZ24x24, "print-ok.png");
    public static readonly ImageSource ImgDruckOKBig = GetImage(VERZ48x48, "print-ok.png");

    /// <summary>
    /// The manual, error and OK employee variants load customer-arrow_right.png, customer-error.png
    /// and customer-ok.png.
    /// </summary>
    public static readonly ImageSource ImgMitarbeiterManuell = GetImage(VERZ24x24, "customer-arrow_right.png");
    public static readonly ImageSource ImgMitarbeiterManuellBig = GetImage(VERZ48x48, "customer-arrow_right.png");
    public static readonly ImageSource ImgMitarbeiterFehler = GetImage(VERZ24x24, "customer-error.png");
    public static readonly ImageSource ImgMitarbeiterFehlerBig = GetImage(VERZ48x48, "customer-error.png");
    public static readonly ImageSource ImgMitarbeiterOK = GetImage(VERZ24x24, "customer-ok.png");
    public static readonly ImageSource ImgMitarbeiterOKBig = GetImage(VERZ48x48, "customer-ok.png");

    /// <summary>
    /// The amount-value pair loads money_coins-info.png. The receipt pair loads check.png.
    /// </summary>
    public static readonly ImageSource ImgBetragswert = GetImage(VERZ24x24, "money_coins-info.png");
    public static readonly ImageSource ImgBetragswertBig = GetImage(VERZ48x48, "money_coins-info.png");

    public static readonly ImageSource ImgQuittung = GetImage(VERZ24x24, "check.png");
    public static readonly ImageSource ImgQuittungBig = GetImage(VERZ48x48, "check.png");

    /// <summary>
    /// The address-context and error-context pairs load bill_mail.png and bill_mail-error.png.
    /// </summary>
    public static readonly ImageSource ImgAdressKontext = GetImage(VERZ24x24, "bill_mail.png");
    public static readonly ImageSource ImgAdressKontextBig = GetImage(VERZ48x48, "bill_mail.png");
    public static readonly ImageSource ImgFehlerKontext = GetImage(VERZ24x24, "bill_mail-error.png");
    public static readonly ImageSource ImgFehlerKontextBig = GetImage(VERZ48x48, "bill_mail-error.png");

    /// <summary>
    /// Application, tool, tree view and key each have two sizes from their own file.
    /// </summary>
    public static readonly ImageSource ImgApplikation = GetImage(VERZ24x24, "application.png");
    public static readonly ImageSource ImgApplikationBig = GetImage(VERZ48x48, "application.png");
    public static readonly ImageSource ImgTool = GetImage(VERZ24x24, "tools.png");
    public static readonly ImageSource ImgToolBig = GetImage(VERZ48x48, "tools.png");
    public static readonly ImageSource ImgTreeView = GetImage(VERZ24x24, "tree.png");
    public static readonly ImageSource ImgTreeViewBig = GetImage(VERZ48x48, "tree.png");
    public static readonly ImageSource ImgSchluessel = GetImage(VERZ24x24, "key.png");
    public static readonly ImageSource ImgSchluesselBig = GetImage(VERZ48x48, "key.png");
    /// <summary>
    /// The three ELM stages use computer-ok.png, computers-internet.png and computer-steps.png in
    /// two sizes each.
    /// </summary>
    public static readonly ImageSource ImgELMFreigabe = GetImage(VERZ24x24, "computer-ok.png");
    public static readonly ImageSource ImgELMFreigabeBig = GetImage(VERZ48x48, "computer-ok.png");
    public static readonly ImageSource ImgELMResultatabfrage = GetImage(VERZ24x24, "computers-internet.png");
    public static readonly ImageSource ImgELMResultatabfrageBig = GetImage(VERZ48x48, "computers-internet.png");
    public static readonly ImageSource ImgELMWeiterverarbeitung = GetImage(VERZ24x24, "computer-steps.png");
    public static readonly ImageSource ImgELMWeiterverarbeitungBig = GetImage(VERZ48x48, "computer-steps.png");

    /// <summary>
    /// ImgSumme and the six group fields below exist only in 24x24.
    /// </summary>
    public static readonly ImageSource ImgSumme = GetImage(VERZ24x24, "sum.png");

    /// <summary>
    /// The women and men fields each pair a base file, group_4.png or group_3.png, with its -info
    /// and -coins variants.
    /// </summary>
    public static readonly ImageSource ImgGruppeFrauen = GetImage(VERZ24x24, "group_4.png");
    public static readonly ImageSource ImgGruppeFrauenInfo = GetImage(VERZ24x24, "group_4-info.png");
    public static readonly ImageSource ImgGruppeFrauenCoins = GetImage(VERZ24x24, "group_4-coins.png");

    public static readonly ImageSource ImgGruppeMaenner = GetImage(VERZ24x24, "group_3.png");
    public static readonly ImageSource ImgGruppeMaennerInfo = GetImage(VERZ24x24, "group_3-info.png");
    public static readonly ImageSource ImgGruppeMaennerCoins = GetImage(VERZ24x24, "group_3-coins.png");

    /// <summary>
    /// Liefert ein Image.
    /// </summary>
    private static ImageSource GetImage(string pImgUnterverzeichnis, string pImgDateiname)
    {
        // Starting at null lets the later null check detect that the main branch was skipped.
        ImageSource ret = null;

        // Both parts must be non-empty. For example, GetImage(VERZ24x24, "") or a null file name
        // skips straight to the placeholder, and no URI is built.
        if (!string.IsNullOrEmpty(pImgUnterverzeichnis) && !string.IsNullOrEmpty(pImgDateiname))
        {
            ret = new System.Windows.Media.Imaging.BitmapImage(new Uri(VERZEICHNIS + pImgUnterverzeichnis + pImgDateiname));
        }

        // A constructor call never yields null, so this branch runs only when the argument check
        // above failed. The placeholder is always the 16x16 picture-help.png, even when a 48x48
        // image was requested. Its URI is written out in full rather than built from VERZEICHNIS,
        // so changing that constant does not move the placeholder.
        if (ret == null)
        {
            // Fehlerbild !!!
            ret = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/GalneLor.Resources;component/Images/16x16/picture-help.png"));
        }

        // When no exception occurred, the result is never null: either the requested image or the
        // placeholder.
        return ret;

    }   // private static ImageSource GetImage(...)
}

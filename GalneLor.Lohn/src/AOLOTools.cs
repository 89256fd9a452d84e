/*
 * Builds the catalogue of payroll-run check messages as a list of AALValidierungsMeldung entries.
 * Each entry pairs a check number with a severity from ETypFehlerLevel and a message text taken
 * from AOResource. One static method runs a straight sequence of construct-and-add steps with no
 * branches or loops, so the list's content and order are fixed by the source and only the
 * formatted texts vary with the parameter object. Some entries format fields of the parameter into
 * their resource template with string.Format, and others take the resource text as it is. Some
 * also pass a display text, a validation context and further flags through a longer constructor.
 * Nothing is shared between calls beyond the resources and the parameter passed in.
 */
using System.Collections.Generic;
using GalneLor.Global;
using GalneLor.Resources.Resources;

namespace GalneLor.Lohn;

/// <summary>
/// Holds the fixed catalogue of payroll-run check messages. The class has no state, so every call
/// builds its entries again from the resources and the parameter passed in.
/// </summary>
public static partial class AOLOTools
{
    /// <summary>
    /// Returns one entry per check number, in ascending number order, with every parameterised
    /// message already formatted from pParameter. Every entry is built on every call, whichever
    /// check the caller needs. So pParameter must carry all fields any template uses: Kalenderjahr,
    /// the Versicherer fields, the Lohnart fields, KantonCD, Monat, Code, Personalnummer, Name and
    /// Vorname. If a template has a placeholder index above the arguments passed to it,
    /// string.Format throws a FormatException and no list is returned at all. A null field argument
    /// is formatted as an empty string, so a message can read with a gap instead of failing. Each
    /// call returns a new list, so callers may change it without affecting later calls.
    /// </summary>
    public static List<AALValidierungsMeldung> GetListValidierungsMeldungen(AALValidierungsMeldungParameter pParameter)
    {
        // Reused as a scratch slot for each entry in turn. Each entry is added to the list before
        // the slot is overwritten, so no entry is lost.
        AALValidierungsMeldung VM = null;
        // The order of insertion is the order callers see. New entries are slotted in by number to
        // keep the list ascending.
        var ListValidierungsMeldungen = new List<AALValidierungsMeldung>();

        // Lohnlauf Validierungsmeldungen

        // 10000 ====================================================================
        VM = new AALValidierungsMeldung(10000, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10000, pParameter.Kalenderjahr));
        // The Kalenderjahr checks 10000 to 10005 and 10007 fill only placeholder {0}. A template
        // that refers to {1} or higher would throw here.
        ListValidierungsMeldungen.Add(VM);
        // The slot is cleared after each Add. This has no effect on the entry already stored in
        // the list.
        VM = null;
        // 10001 ====================================================================
        VM = new AALValidierungsMeldung(10001, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10001, pParameter.Kalenderjahr));
        // The two entries above already read pParameter without a null check. A null parameter
        // therefore stops the method with a NullReferenceException at 10000, and the partly built
        // list is lost because it is a local that is never returned.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10002 ====================================================================
        VM = new AALValidierungsMeldung(10002, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10002, pParameter.Kalenderjahr));
        // This string.Format overload formats its arguments with the current culture. With
        // Kalenderjahr 2024 and a template reading "Year {0}", the stored message is "Year 2024".
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10003 ====================================================================
        VM = new AALValidierungsMeldung(10003, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10003, pParameter.Kalenderjahr));
        // Each formatted text is produced once, when its entry is built, and strings are
        // immutable. Changing fields of pParameter after the call therefore does not alter
        // messages already in the returned list.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10004 ====================================================================
        VM = new AALValidierungsMeldung(10004, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10004, pParameter.Kalenderjahr));
        // A literal brace in a formatted template such as this one must be written doubled, as {{
        // or }}. A single unmatched brace makes string.Format throw a FormatException, just as an
        // out-of-range index does.
        ListValidierungsMeldungen.Add(VM);
        // If a formatted resource property returned null, string.Format would throw an
        // ArgumentNullException at that entry. Unformatted entries further down would instead
        // store the null as their message without failing.
        VM = null;
        // 10005 ====================================================================
        VM = new AALValidierungsMeldung(10005, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10005, pParameter.Kalenderjahr));
        // string.Format ignores arguments that the template never references. A Kalenderjahr
        // template without any {0} still formats without error, and the year is then simply absent
        // from the text.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10006 ====================================================================
        VM = new AALValidierungsMeldung(10006, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10006, pParameter.VersichererNr,
                pParameter.VersichererName, pParameter.VersichererDetail));
        // From 10006 on, the insurer checks pass number, name and detail as {0}, {1} and {2}.
        // 10010 to 10012 pass only number and name, so their templates must not use {2}.
        ListValidierungsMeldungen.Add(VM);
        // 10006 is followed by 10007, which goes back to the single Kalenderjahr argument. The
        // argument lists change entry by entry, so the shape of one entry says nothing about its
        // neighbour.
        VM = null;
        // 10007 ====================================================================
        VM = new AALValidierungsMeldung(10007, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10007, pParameter.Kalenderjahr));
        // 10007 closes the Kalenderjahr group. The list then goes on at 10010, so 10008 and 10009
        // have no entry, and a search of this list for those numbers finds nothing.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10010 ====================================================================
        VM = new AALValidierungsMeldung(10010, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10010, pParameter.VersichererNr,
                pParameter.VersichererName));
        // Only VersichererNr and VersichererName are passed here. A {2} in this resource would
        // throw, unlike 10006 and 10013 to 10022.
        ListValidierungsMeldungen.Add(VM);
        // Worked case: the argument array here has two elements, indices 0 and 1. A {2} asks for
        // index 2, which is not below the count of 2, so string.Format rejects it.
        VM = null;
        // 10011 ====================================================================
        VM = new AALValidierungsMeldung(10011, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10011, pParameter.VersichererNr,
                pParameter.VersichererName));
        // 10011 and 10012 share the two-argument shape of 10010. With number 5 and a null
        // VersichererName, a template "{0} {1}" gives "5 " with a trailing space.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10012 ====================================================================
        VM = new AALValidierungsMeldung(10012, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10012, pParameter.VersichererNr,
                pParameter.VersichererName));
        // 10012 ends the two-argument insurer entries. 10013 goes back to the three-argument list
        // that 10006 uses.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10013 ====================================================================
        VM = new AALValidierungsMeldung(10013, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10013, pParameter.VersichererNr,
                pParameter.VersichererName, pParameter.VersichererDetail));
        // 10013 to 10022 all pass the same three insurer fields in the same order. A template may
        // use any subset of {0} to {2}, in any order and more than once, because string.Format
        // resolves each index on its own.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10014 ====================================================================
        VM = new AALValidierungsMeldung(10014, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10014, pParameter.VersichererNr,
                pParameter.VersichererName, pParameter.VersichererDetail));
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10015 ====================================================================
        VM = new AALValidierungsMeldung(10015, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10015, pParameter.VersichererNr,
                pParameter.VersichererName, pParameter.VersichererDetail));
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10016 ====================================================================
        VM = new AALValidierungsMeldung(10016, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10016, pParameter.VersichererNr,
                pParameter.VersichererName, pParameter.VersichererDetail));
        // Construction stops at the first exception. A broken template among these insurer entries
        // therefore also keeps back entries that need no parameter at all, such as the 40000
        // checks further down.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10017 ====================================================================
        VM = new AALValidierungsMeldung(10017, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10017, pParameter.VersichererNr,
                pParameter.VersichererName, pParameter.VersichererDetail));
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10018 ====================================================================
        VM = new AALValidierungsMeldung(10018, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10018, pParameter.VersichererNr,
                pParameter.VersichererName, pParameter.VersichererDetail));
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10019 ====================================================================
        VM = new AALValidierungsMeldung(10019, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10019, pParameter.VersichererNr,
                pParameter.VersichererName, pParameter.VersichererDetail));
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10020 ====================================================================
        VM = new AALValidierungsMeldung(10020, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10020, pParameter.VersichererNr,
                pParameter.VersichererName, pParameter.VersichererDetail));
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10021 ====================================================================
        VM = new AALValidierungsMeldung(10021, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10021, pParameter.VersichererNr,
                pParameter.VersichererName, pParameter.VersichererDetail));
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10022 ====================================================================
        VM = new AALValidierungsMeldung(10022, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10022, pParameter.VersichererNr,
                pParameter.VersichererName, pParameter.VersichererDetail));
        // 10022 is the last entry with exactly three insurer arguments. The next two entries keep
        // the same three as a prefix and append wage type fields instead of starting a new
        // argument list.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10023 ====================================================================
        VM = new AALValidierungsMeldung(10023, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10023, pParameter.VersichererNr,
                pParameter.VersichererName, pParameter.VersichererDetail,
                pParameter.LohnartNr, pParameter.LohnartBezeichnung));
        // 10023 and 10024 add the wage type number and description as {3} and {4}, after the three
        // insurer fields. Reordering the arguments would shift every placeholder in these two
        // templates.
        ListValidierungsMeldungen.Add(VM);
        // With five arguments the valid indices are 0 to 4. {0} to {2} still mean the insurer
        // fields, so one template can name both the insurer and the wage type, for example "{1}:
        // {3} {4}".
        VM = null;
        // 10024 ====================================================================
        VM = new AALValidierungsMeldung(10024, (int)ETypFehlerLevel.Information,
            string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10024, pParameter.VersichererNr,
                pParameter.VersichererName, pParameter.VersichererDetail,
                pParameter.LohnartNr, pParameter.LohnartBezeichnung));
        // 10024 takes exactly the same five arguments as 10023. Its template is bound to the same
        // index meanings.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10100 ====================================================================
        VM = new AALValidierungsMeldung(10100, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10100);
        // From 10100 on, most entries use the resource text unformatted. Braces in those texts are
        // shown literally, and parameter values never appear in them.
        ListValidierungsMeldungen.Add(VM);
        // The resource value becomes the message directly, so the stored text is exactly what
        // AOResource returns during this call. A template containing {0} here would show the
        // placeholder as it is.
        VM = null;
        // 10101 ====================================================================
        VM = new AALValidierungsMeldung(10101, (int)ETypFehlerLevel.Warnung,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10101);
        // 10101 is the first warning in this block, and the entries around it are info. The
        // severity is set per number, not per range.
        ListValidierungsMeldungen.Add(VM);
        // 10101 is a warning but uses the short three-argument constructor. Only some warnings
        // carry a display text and a context, so severity alone does not tell which constructor an
        // entry uses.
        VM = null;
        // 10110 ====================================================================
        VM = new AALValidierungsMeldung(10110, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10110);
        // Numbers in this block step by 10 in places and by 1 in others, as with 10110 and 10111.
        // The gaps between them have no entries in this list.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10111 ====================================================================
        VM = new AALValidierungsMeldung(10111, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10111);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10120 ====================================================================
        VM = new AALValidierungsMeldung(10120, (int)ETypFehlerLevel.Fehler,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10120,
           true, AOResource.VAL_Lohnlauf_Mitarbeiter_Anzeigetext_10120, AOResource.TXT_ValidierungsKontext_Lohnlauf);
        // Entries built with the longer constructor also carry true, a display text and a context.
        // Here the context is the payroll run. 10120 and 10130 are the errors of this kind, and
        // 10200 is a warning of this kind.
        ListValidierungsMeldungen.Add(VM);
        // Display text and context come from resources separate from the main message, and they
        // are read on every call like the message. A change to TXT_ValidierungsKontext_Lohnlauf
        // therefore affects every entry that passes it.
        VM = null;
        // 10130 ====================================================================
        VM = new AALValidierungsMeldung(10130, (int)ETypFehlerLevel.Fehler,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10130,
           true, AOResource.VAL_Lohnlauf_Mitarbeiter_Anzeigetext_10130, AOResource.TXT_ValidierungsKontext_Lohnlauf);
        // 10130 repeats the pattern of 10120, with its own message resource and a display resource
        // bearing the same number.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10140 ====================================================================
        VM = new AALValidierungsMeldung(10140, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10140);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10150 ====================================================================
        VM = new AALValidierungsMeldung(10150, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10150);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10160 ====================================================================
        VM = new AALValidierungsMeldung(10160, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10160);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10170 ====================================================================
        VM = new AALValidierungsMeldung(10170, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10170);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10180 ====================================================================
        VM = new AALValidierungsMeldung(10180, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10180);
        // 10180 and 10181 are adjacent numbers that each have their own resource, unlike 10326 and
        // 10327, which share one.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10181 ====================================================================
        VM = new AALValidierungsMeldung(10181, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10181);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10200 ====================================================================
        VM = new AALValidierungsMeldung(10200, (int)ETypFehlerLevel.Warnung,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10200,
           true, AOResource.VAL_Lohnlauf_Mitarbeiter_Anzeigetext_10200, AOResource.TXT_ValidierungsKontext_Lohnlauf);
        // 10200 is a warning in the six-argument form without a trailing flag. That makes it
        // unlike the warnings from 10307 on, which pass a seventh argument.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10201 ====================================================================
        VM = new AALValidierungsMeldung(10201, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10201);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10300 ====================================================================
        VM = new AALValidierungsMeldung(10300, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10300);
        // The 10300 block runs from 10300 to 10327 without gaps. It mixes plain information
        // entries with warnings that carry a display text and the payroll-run context.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10301 ====================================================================
        VM = new AALValidierungsMeldung(10301, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10301);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10302 ====================================================================
        VM = new AALValidierungsMeldung(10302, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10302);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10303 ====================================================================
        VM = new AALValidierungsMeldung(10303, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10303);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10304 ====================================================================
        VM = new AALValidierungsMeldung(10304, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10304);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10305 ====================================================================
        VM = new AALValidierungsMeldung(10305, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10305);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10306 ====================================================================
        VM = new AALValidierungsMeldung(10306, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10306);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10307 ====================================================================
        VM = new AALValidierungsMeldung(10307, (int)ETypFehlerLevel.Warnung,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10307,
           true, AOResource.VAL_Lohnlauf_Mitarbeiter_Anzeigetext_10307, AOResource.TXT_ValidierungsKontext_Lohnlauf, true);
        // 10307 to 10310, 10313, 10317 and 10321 pass a further trailing true after the context.
        // The shorter six-argument entries such as 10120 leave that argument out.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10308 ====================================================================
        VM = new AALValidierungsMeldung(10308, (int)ETypFehlerLevel.Warnung,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10308,
           true, AOResource.VAL_Lohnlauf_Mitarbeiter_Anzeigetext_10308, AOResource.TXT_ValidierungsKontext_Lohnlauf, true);
        // 10308 to 10310 match 10307 in every argument except the number and the resource names. A
        // new entry of this kind needs its own message and display resources.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10309 ====================================================================
        VM = new AALValidierungsMeldung(10309, (int)ETypFehlerLevel.Warnung,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10309,
           true, AOResource.VAL_Lohnlauf_Mitarbeiter_Anzeigetext_10309, AOResource.TXT_ValidierungsKontext_Lohnlauf, true);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10310 ====================================================================
        VM = new AALValidierungsMeldung(10310, (int)ETypFehlerLevel.Warnung,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10310,
           true, AOResource.VAL_Lohnlauf_Mitarbeiter_Anzeigetext_10310, AOResource.TXT_ValidierungsKontext_Lohnlauf, true);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10311 ====================================================================
        VM = new AALValidierungsMeldung(10311, (int)ETypFehlerLevel.Information,
           string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10311, pParameter.KantonCD, pParameter.Kalenderjahr));
        // KantonCD is {0} and Kalenderjahr is {1}. 10312 adds Code as {2}. Swapping the order
        // would mix up canton and year in the message.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10312 ====================================================================
        VM = new AALValidierungsMeldung(10312, (int)ETypFehlerLevel.Information,
           string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10312, pParameter.KantonCD, pParameter.Kalenderjahr, pParameter.Code));
        // 10312 keeps the first two positions of 10311 and appends Code. A template written for
        // 10311 is also valid here, but a 10312 template that uses {2} would throw under 10311's
        // two arguments.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10313 ====================================================================
        VM = new AALValidierungsMeldung(10313, (int)ETypFehlerLevel.Warnung,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10313,
           true, AOResource.VAL_Lohnlauf_Mitarbeiter_Anzeigetext_10313, AOResource.TXT_ValidierungsKontext_Lohnlauf, true);
        // 10313 uses the seven-argument warning form again, between plain information entries
        // 10312 and 10314.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10314 ====================================================================
        VM = new AALValidierungsMeldung(10314, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10314);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10315 ====================================================================
        VM = new AALValidierungsMeldung(10315, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10315);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10316 ====================================================================
        VM = new AALValidierungsMeldung(10316, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10316);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10317 ====================================================================
        VM = new AALValidierungsMeldung(10317, (int)ETypFehlerLevel.Warnung,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10317,
           true, AOResource.VAL_Lohnlauf_Mitarbeiter_Anzeigetext_10317, AOResource.TXT_ValidierungsKontext_Lohnlauf, true);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10318 ====================================================================
        VM = new AALValidierungsMeldung(10318, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10318);
        // 10318 to 10320 are plain information texts. Their resources are used without formatting,
        // so no parameter field reaches them.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10319 ====================================================================
        VM = new AALValidierungsMeldung(10319, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10319);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10320 ====================================================================
        VM = new AALValidierungsMeldung(10320, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10320);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10321 ====================================================================
        VM = new AALValidierungsMeldung(10321, (int)ETypFehlerLevel.Warnung,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10321,
           true, AOResource.VAL_Lohnlauf_Mitarbeiter_Anzeigetext_10321, AOResource.TXT_ValidierungsKontext_Lohnlauf, true);
        // 10321 is the last entry that uses the seven-argument form with the payroll-run context.
        // From 30020 on, the same form appears with TXT_ValidierungsKontext_ELM.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10322 ====================================================================
        VM = new AALValidierungsMeldung(10322, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10322);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10323 ====================================================================
        VM = new AALValidierungsMeldung(10323, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10323);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10324 ====================================================================
        VM = new AALValidierungsMeldung(10324, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10324);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10325 ====================================================================
        VM = new AALValidierungsMeldung(10325, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10325);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10326 + 10327 ====================================================================
        VM = new AALValidierungsMeldung(10326, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10326_10327);
        // 10326 and 10327 share one resource text and differ only in number and severity: 10326 is
        // info and 10327 is a warning. Editing the shared resource changes both messages.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 10327
        VM = new AALValidierungsMeldung(10327, (int)ETypFehlerLevel.Warnung,
           AOResource.VAL_Lohnlauf_Mitarbeiter_10326_10327);
        // 10326 comes before 10327 in the list. A search by message text rather than by number
        // would therefore match 10326 first.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 11000 ====================================================================
        VM = new AALValidierungsMeldung(11000, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_11000);
        // The list jumps from 10327 to 11000. Ascending order holds, but the numbers in between
        // have no entries.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 11010 ====================================================================
        VM = new AALValidierungsMeldung(11010, (int)ETypFehlerLevel.Warnung,
           AOResource.VAL_Lohnlauf_Mitarbeiter_11010_Nicht_Abgelaufen,
           true, AOResource.VAL_Lohnlauf_Mitarbeiter_Anzeigetext_11010, AOResource.TXT_ValidierungsKontext_Lohnlauf);
        // The resource name differs from the pattern of its neighbours, but the entry is still
        // numbered 11010. Callers look entries up by number.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 11020 ====================================================================
        VM = new AALValidierungsMeldung(11020, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_11020);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 11030 ====================================================================
        VM = new AALValidierungsMeldung(11030, (int)ETypFehlerLevel.Fehler,
           AOResource.VAL_Lohnlauf_Mitarbeiter_11030);
        // 11030 is an error without a display text or a context, unlike 10120 and 10130.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 20000 ====================================================================
        VM = new AALValidierungsMeldung(20000, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Lohnarten_vorhanden);
        // 20000 to 20050 check master data for the run. The insurance and premium-rate checks,
        // 20020 to 20050, are errors, while the wage type and employee checks are info.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 20010 ====================================================================
        VM = new AALValidierungsMeldung(20010, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_vorhanden);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 20020 ====================================================================
        VM = new AALValidierungsMeldung(20020, (int)ETypFehlerLevel.Fehler,
           AOResource.VAL_Lohnlauf_Versicherung_AHV_vorhanden);
        // 20020, 20030 and 20040 have the same severity and argument shape. They differ only in
        // number and resource.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 20030 ====================================================================
        VM = new AALValidierungsMeldung(20030, (int)ETypFehlerLevel.Fehler,
           AOResource.VAL_Lohnlauf_Versicherung_FAK_vorhanden);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 20040 ====================================================================
        VM = new AALValidierungsMeldung(20040, (int)ETypFehlerLevel.Fehler,
           AOResource.VAL_Lohnlauf_Versicherung_UVG_vorhanden);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 20050 ====================================================================
        VM = new AALValidierungsMeldung(20050, (int)ETypFehlerLevel.Fehler,
           AOResource.VAL_Lohnlauf_Versicherungspraemiensaetze_aktuell);
        // 20050 closes the 20000 block. The list then continues at 30000 with no entries in
        // between.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 30000 ====================================================================
        VM = new AALValidierungsMeldung(30000, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_30000);
        // 30000 to 30002 are plain information entries. The 30000 block starts formatting
        // parameter fields only from 30010.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 30001 ====================================================================
        VM = new AALValidierungsMeldung(30001, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_30001);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 30002 ====================================================================
        VM = new AALValidierungsMeldung(30002, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Mitarbeiter_30002);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 30010 ====================================================================
        VM = new AALValidierungsMeldung(30010, (int)ETypFehlerLevel.Warnung,
           string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_30010, pParameter.Personalnummer, pParameter.Name, pParameter.Vorname),
           true, AOResource.VAL_Lohnlauf_Mitarbeiter_Anzeigetext_30010, AOResource.TXT_ValidierungsKontext_ELM);
        // The 30000 range uses the electronic wage report context instead of the payroll run
        // context. 30010 formats Personalnummer, Name and Vorname as {0} to {2}.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 30020 ====================================================================
        VM = new AALValidierungsMeldung(30020, (int)ETypFehlerLevel.Warnung,
           string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_30020, pParameter.KantonCD, pParameter.Monat, pParameter.Kalenderjahr), 
           true, AOResource.VAL_Lohnlauf_Mitarbeiter_Anzeigetext_30020, AOResource.TXT_ValidierungsKontext_ELM, true);
        // The argument order here is KantonCD, Monat, Kalenderjahr. 31010 and 32010 use Monat,
        // Kalenderjahr, KantonCD instead, so each template must match its own order.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 31000 ====================================================================
        VM = new AALValidierungsMeldung(31000, (int)ETypFehlerLevel.Warnung,
           string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_31000, pParameter.Monat, pParameter.Kalenderjahr),
           true, AOResource.VAL_Lohnlauf_Mitarbeiter_Anzeigetext_31000, AOResource.TXT_ValidierungsKontext_ELM);
        // 31000 and 32000 pass only Monat and Kalenderjahr, and they leave out the trailing flag
        // that 31010, 32010, 30020 and 32020 set.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 31010 ====================================================================
        VM = new AALValidierungsMeldung(31010, (int)ETypFehlerLevel.Warnung,
           string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_31010, pParameter.Monat, pParameter.Kalenderjahr, pParameter.KantonCD),
           true, AOResource.VAL_Lohnlauf_Mitarbeiter_Anzeigetext_31010, AOResource.TXT_ValidierungsKontext_ELM, true);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 32000 ====================================================================
        VM = new AALValidierungsMeldung(32000, (int)ETypFehlerLevel.Warnung,
           string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_32000, pParameter.Monat, pParameter.Kalenderjahr),
           true, AOResource.VAL_Lohnlauf_Mitarbeiter_Anzeigetext_32000, AOResource.TXT_ValidierungsKontext_ELM);
        // 32000 and 32010 repeat 31000 and 31010 in arguments, severity, context and flags. Only
        // the number and the resources differ.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 32010 ====================================================================
        VM = new AALValidierungsMeldung(32010, (int)ETypFehlerLevel.Warnung,
           string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_32010, pParameter.Monat, pParameter.Kalenderjahr, pParameter.KantonCD),
           true, AOResource.VAL_Lohnlauf_Mitarbeiter_Anzeigetext_32010, AOResource.TXT_ValidierungsKontext_ELM, true);
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 32020 ====================================================================
        VM = new AALValidierungsMeldung(32020, (int)ETypFehlerLevel.Warnung,
           string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_32020, pParameter.KantonCD, pParameter.Monat, pParameter.Kalenderjahr),
           true, AOResource.VAL_Lohnlauf_Mitarbeiter_Anzeigetext_32020, AOResource.TXT_ValidierungsKontext_ELM, true);
        // 32020 uses KantonCD first, like 30020. Its placeholder order therefore differs from that
        // of its neighbour 32010.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 40000 ====================================================================
        VM = new AALValidierungsMeldung(40000, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Vorerfassung_40000);
        // 40000 to 40110 are plain texts with no formatting. 40080 and 40090 are the only warnings
        // among them.
        ListValidierungsMeldungen.Add(VM);
        VM = null;

        // 40010. Each check number is stated only in its constructor call, so this number must
        // stay unique in the list.
        VM = new AALValidierungsMeldung(40010, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Vorerfassung_40010);
        ListValidierungsMeldungen.Add(VM);
        VM = null;

        // 40020.
        VM = new AALValidierungsMeldung(40020, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Vorerfassung_40020);
        ListValidierungsMeldungen.Add(VM);
        VM = null;

        // 40030.
        VM = new AALValidierungsMeldung(40030, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Vorerfassung_40030);
        ListValidierungsMeldungen.Add(VM);
        VM = null;

        // 40040.
        VM = new AALValidierungsMeldung(40040, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Vorerfassung_40040);
        ListValidierungsMeldungen.Add(VM);
        VM = null;

        // 40050.
        VM = new AALValidierungsMeldung(40050, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Vorerfassung_40050);
        ListValidierungsMeldungen.Add(VM);
        VM = null;

        // 40060.
        VM = new AALValidierungsMeldung(40060, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Vorerfassung_40060);
        ListValidierungsMeldungen.Add(VM);
        VM = null;

        // 40070.
        VM = new AALValidierungsMeldung(40070, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Vorerfassung_40070);
        ListValidierungsMeldungen.Add(VM);
        VM = null;

        // 40080, a warning.
        VM = new AALValidierungsMeldung(40080, (int)ETypFehlerLevel.Warnung,
           AOResource.VAL_Lohnlauf_Vorerfassung_40080);
        // 40080 keeps the three-argument form even as a warning. Like 40090, it carries only
        // number, severity and message, with no display text or context.
        ListValidierungsMeldungen.Add(VM);
        VM = null;

        // 40090, a warning.
        VM = new AALValidierungsMeldung(40090, (int)ETypFehlerLevel.Warnung,
           AOResource.VAL_Lohnlauf_Vorerfassung_40090);
        ListValidierungsMeldungen.Add(VM);
        VM = null;

        // 40100.
        VM = new AALValidierungsMeldung(40100, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Vorerfassung_40100);
        // 40100 and 40110 step by 10 like the rest of the block, which gives twelve entries from
        // 40000 to 40110.
        ListValidierungsMeldungen.Add(VM);
        VM = null;

        // 40110.
        VM = new AALValidierungsMeldung(40110, (int)ETypFehlerLevel.Information,
           AOResource.VAL_Lohnlauf_Vorerfassung_40110);
        // 40110 closes the 40000 block. The list then jumps to 100000, so ascending order holds
        // across a wide gap.
        ListValidierungsMeldungen.Add(VM);
        VM = null;
        // 100000 =================================================================

        VM = new AALValidierungsMeldung(100000, (int)ETypFehlerLevel.Fehler,
           string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_100000, pParameter.Name, pParameter.Vorname, pParameter.Code));
        // 100000 and 100001 are errors. Both format Name, Vorname and Code as {0}, {1} and {2}, in
        // that order, with no context or display text.
        ListValidierungsMeldungen.Add(VM);
        // 30010 puts Personalnummer at {0} and Name at {1}, while 100000 puts Name at {0}. A
        // template copied between the two would shift every name by one position.
        VM = null;

        // 100001 takes the same arguments as 100000, so both templates must keep the same
        // placeholder order.
        VM = new AALValidierungsMeldung(100001, (int)ETypFehlerLevel.Fehler,
           string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_100001, pParameter.Name, pParameter.Vorname, pParameter.Code));
        // This is the last entry, and it keeps the list in ascending number order through to the
        // end.
        ListValidierungsMeldungen.Add(VM);
        VM = null;

        // Rückgabe der erstellten Liste
        return ListValidierungsMeldungen;
    }

}

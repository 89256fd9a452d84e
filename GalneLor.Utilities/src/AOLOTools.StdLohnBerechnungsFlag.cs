/*
 * Maps a numeric hourly-wage formula ID to a flag object. The flags say which of three surcharges
 * (Ferien, Feiertage, 13. Monatslohn) are added on top of normal hours, and which surcharge is
 * computed on a base that already contains another one. SetStdLohnBerechnungsFlag is the only
 * method here. It starts from an object whose three surcharge switches are off, then walks one
 * long chain of equality tests until an ID matches and writes that ID's pattern of flags. A null
 * ID, an unlisted ID or 10000 leaves the switches off. An exception raised while the flags are
 * written is logged through AALGlobalLog and not rethrown, and the object is returned either way.
 */
using GalneLor.Global;
using System;
using System.Diagnostics;

namespace GalneLor.Utilities
{
    public static partial class AOLOTools
    {
        #region Methoden

        /// <summary>
        /// The digits of each listed ID match the flags its branch sets. After the leading digit,
        /// the next three digits mark Ferien, Feiertage and 13. Monatslohn as on or off. Any
        /// further digits each name one inclusion: 1 Ferien includes Feiertage, 2 Ferien includes
        /// 13. Monatslohn, 3 Feiertage includes Ferien, 4 Feiertage includes 13. Monatslohn, 5 13.
        /// Monatslohn includes Ferien, 6 13. Monatslohn includes Feiertage. For example, 3111356
        /// has prefix 3111 and then 3, 5 and 6, and its branch sets FeiertagInklFerien,
        /// 13MonatslohnInklFerien and 13MonatslohnInklFeiertag to true. Only IDs with a branch are
        /// decoded.
        /// </summary>
        public static AALStrukStdLohnBerechnungsFlag SetStdLohnBerechnungsFlag(int? pStdLohnBerechungsformelID)
        {
            // A fresh object is built on each call, so results from separate calls share nothing
            // through this method. The six Inkl flags are not written here. For null, for 10000
            // and for any ID without a branch, they keep the values the new instance starts with.
            // The single-surcharge branches write only the Inkl flags of their own surcharge, and
            // the two-surcharge branches write only those of their two.
            AALStrukStdLohnBerechnungsFlag StdLohnBerechnungsFlag = new AALStrukStdLohnBerechnungsFlag();
            // The three Zuschlag switches start off. Any path that matches no branch therefore
            // returns a result with no surcharge active; that includes null, zero, negative IDs
            // and IDs outside the list. Branches only ever turn switches on: no branch below
            // writes false into a Zuschlag flag. So these three lines alone decide the off state
            // of every surcharge a branch does not name.
            StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = false;
            StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = false;
            StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = false;

            // The try wraps the whole chain of tests. An exception from any assignment stops the
            // chain at that point and is handled in the catch at the end. The method then still
            // returns the object with whatever flags were written before the failure. This is why
            // the return sits after the catch and not inside the try.
            try
            {
                // A null ID skips the chain entirely, and the defaults set above become the
                // result: all three surcharges off. The lifted comparisons with a nullable int
                // below would also be false for null, so this test only shortens the path. It does
                // not change the outcome for null.
                if (pStdLohnBerechungsformelID != null)
                {
                    // Any value equal to 10000 is above zero, so this branch runs exactly when the
                    // ID is 10000; the first condition adds no case. The body is empty because
                    // plain normal hours need no surcharge, so the defaults set before the try are
                    // the whole result. Matching 10000 here keeps it out of the tests below,
                    // though none of them would match it either.
                    if (pStdLohnBerechungsformelID > 0 && pStdLohnBerechungsformelID == 10000)
                    {                  //0              0              0             = 10000   => Normalstunden                                                                                                  
                    }
                    else
                    {
                        // For 11000 only the Ferien digit is set. The branch turns on the Ferien
                        // surcharge and writes both Ferien Inkl flags false, so Ferien is computed
                        // on normal hours alone. The Feiertag and 13. Monatslohn Inkl flags are
                        // not written in this branch and keep the starting values of the fresh
                        // object, while their switches stay off from the defaults.
                        if (pStdLohnBerechungsformelID == 11000)
                        {              //1              0              0             = 11000   => Normalstunden + Ferien
                            // Only the switch of the surcharge named by the ID is turned on. The
                            // other two switches keep the false set before the try.
                            StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                            StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                            StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                        }
                        else
                        {
                            // For 10100 only the Feiertage digit is set. This mirrors 11000: the
                            // Feiertag surcharge is switched on, and both of its Inkl flags are
                            // written false so it includes neither Ferien nor 13. Monatslohn. The
                            // Ferien and 13. Monatslohn Inkl flags are left unwritten.
                            if (pStdLohnBerechungsformelID == 10100)
                            {
                                //0              1              0             = 10100   => Normalstunden + Feiertage
                                StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                // The two Inkl flags are forced to false so that this
                                // single-surcharge result does not carry an inclusion for
                                // Feiertage from the object's starting state.
                                StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                            }
                            else
                            {
                                // For 10010 only the 13. Monatslohn digit is set. The 13.
                                // Monatslohn surcharge is switched on with both of its Inkl flags
                                // false, so it is computed on normal hours alone. As in the other
                                // single-surcharge branches, the Inkl flags of the two inactive
                                // surcharges are not written.
                                if (pStdLohnBerechungsformelID == 10010)
                                {        //0              0              1             = 10010   => Normalstunden + 13. Monatslohn
                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                }
                                else
                                {
                                    // 21100 starts the two-surcharge IDs, whose leading digit is
                                    // 2. Ferien and Feiertage are both on, and all four Inkl flags
                                    // between them and the other surcharges are written false, so
                                    // each is computed on its own base. The trailing 0 means no
                                    // inclusion digit. 21101 and 21103 below differ only in that
                                    // last digit. 13. Monatslohn stays off, and its Inkl flags are
                                    // left unwritten.
                                    if (pStdLohnBerechungsformelID == 21100)
                                    {  //1              1              0             = 21100   => Normalstunden + Ferien + Feiertage
                                        StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                        StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                        StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                        StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                        StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                        StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                    }
                                    else
                                    {
                                        // Same switches as 21100, but the trailing 1 sets
                                        // FerienInklFeiertag, so the Ferien amount is computed on
                                        // a base that contains the Feiertag amount.
                                        // FeiertagInklFerien is written false in the same branch.
                                        // Among all branches in this method, no branch sets both
                                        // directions of one pair, such as Ferien including
                                        // Feiertage and Feiertage including Ferien together.
                                        if (pStdLohnBerechungsformelID == 21101)
                                        {//1              1              0             = 21101   => Normalstunden + Ferien (inkl. Feiertage) + Feiertage
                                            StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                            StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = true;
                                            StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                            StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                            StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                            StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                        }
                                        else
                                        {
                                            // The reverse of 21101: the trailing 3 sets
                                            // FeiertagInklFerien, and FerienInklFeiertag is
                                            // written false. Both surcharges are on, as in 21100.
                                            // The 13. Monatslohn Inkl flags are untouched because
                                            // that surcharge is off.
                                            if (pStdLohnBerechungsformelID == 21103)
                                            {//1              1              0             = 21103   => Normalstunden + Ferien + Feiertage (inkl. Ferien)
                                                StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = true;
                                                StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                            }
                                            else
                                            {
                                                // 20110 has the digits 0, 1, 1 for Ferien, Feiertage
                                                // and 13. Monatslohn, so Feiertage and 13.
                                                // Monatslohn are on and Ferien stays off. The
                                                // trailing 0 means neither includes the other, so
                                                // all four Inkl flags of the active pair are written
                                                // false. The Ferien Inkl flags are not written.
                                                if (pStdLohnBerechungsformelID == 20110)
                                                {  //0              1              1             = 20110   => Normalstunden + Feiertage + 13. Monatslohn
                                                    StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                    StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                    StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                }
                                                else
                                                {
                                                    // Same switches as 20110; the trailing 4 sets
                                                    // FeiertagInkl13Monatslohn. The Feiertag amount is
                                                    // therefore computed on a base containing the 13.
                                                    // Monatslohn amount, while 13MonatslohnInklFeiertag
                                                    // stays false. FeiertagInklFerien is written false
                                                    // even though Ferien is off.
                                                    if (pStdLohnBerechungsformelID == 20114)
                                                    {//0              1              1             = 20114   => Normalstunden + Feiertage (inkl. 13. Monatslohn) + 13. Monatslohn
                                                        StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                        StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                        StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = true;
                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                    }
                                                    else
                                                    {
                                                        // The reverse of 20114: the trailing 6 sets
                                                        // 13MonatslohnInklFeiertag, so the 13. Monatslohn
                                                        // amount includes the Feiertag amount.
                                                        // FeiertagInkl13Monatslohn is written false, which
                                                        // keeps the two from including each other.
                                                        if (pStdLohnBerechungsformelID == 20116)
                                                        {//0              1              1             = 20116   => Normalstunden + Feiertage + 13. Monatslohn (inkl. Feiertage)
                                                            StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                            StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                            StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = true;
                                                        }
                                                        else
                                                        {
                                                            // 21010 has the digits 1, 0, 1, so Ferien and 13.
                                                            // Monatslohn are on and Feiertage stays off. The
                                                            // trailing 0 means no inclusion, and all four Inkl
                                                            // flags of the active pair are written false. 21012
                                                            // and 21015 below change only that last digit.
                                                            if (pStdLohnBerechungsformelID == 21010)
                                                            {  //1              0              1             = 21010   => Normalstunden + Ferien + 13. Monatslohn
                                                                StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                            }
                                                            else
                                                            {
                                                                // Same switches as 21010; the trailing 2 sets
                                                                // FerienInkl13Monatslohn, so Ferien is computed on a
                                                                // base containing the 13. Monatslohn amount. The
                                                                // reverse flag, 13MonatslohnInklFerien, is written
                                                                // false in the same branch.
                                                                if (pStdLohnBerechungsformelID == 21012)
                                                                {//1              0              1             = 21012   => Normalstunden + Ferien (inkl. 13. Monatslohn) + 13. Monatslohn
                                                                    StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                    StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                    StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = true;
                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                }
                                                                else
                                                                {
                                                                    // The reverse of 21012: the trailing 5 sets
                                                                    // 13MonatslohnInklFerien, so the 13. Monatslohn
                                                                    // amount includes Ferien, and FerienInkl13Monatslohn
                                                                    // is written false. This is the last two-surcharge
                                                                    // ID; the tests below all start with 3.
                                                                    if (pStdLohnBerechungsformelID == 21015)
                                                                    {//1              0              1             = 21015   => Normalstunden + Ferien + 13. Monatslohn (inkl. Ferien)
                                                                        StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                        StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                        StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = true;
                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                    }
                                                                    else
                                                                    {
                                                                        // 31110 starts the IDs with all three surcharges on,
                                                                        // and its trailing 0 means no inclusion. From here
                                                                        // to the end of the chain, every branch writes all
                                                                        // nine flags. The result of these IDs therefore does
                                                                        // not depend on the starting values of the Inkl
                                                                        // flags in the fresh object, unlike the branches
                                                                        // above.
                                                                        if (pStdLohnBerechungsformelID == 31110)
                                                                        {  //1              1             1              = 31110   => Normalstunden + Ferien + Feiertage + 13. Monatslohn
                                                                            StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                            StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                            StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                        }
                                                                        else
                                                                        {
                                                                            // Like 31110 with one inclusion digit, 1:
                                                                            // FerienInklFeiertag is true and the other five Inkl
                                                                            // flags are false. Ferien is computed on a base
                                                                            // containing Feiertage, while Feiertage and 13.
                                                                            // Monatslohn are computed on their own bases.
                                                                            if (pStdLohnBerechungsformelID == 31111)
                                                                            {//1              1              1             = 31111   => Normalstunden + Ferien (inkl. Feiertage) + Feiertage + 13. Monatslohn
                                                                                StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = true;
                                                                                StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                                StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                                                StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                            }
                                                                            else
                                                                            {
                                                                                // The trailing 3 sets FeiertagInklFerien only. This
                                                                                // is the three-surcharge counterpart of 21103:
                                                                                // Feiertage includes Ferien, and the other five Inkl
                                                                                // flags are written false.
                                                                                if (pStdLohnBerechungsformelID == 31113)
                                                                                {//1              1              1             = 31113   => Normalstunden + Ferien + Feiertage (inkl. Ferien) + 13. Monatslohn
                                                                                    StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                    StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                                    StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                                    StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                    StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = true;
                                                                                    StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                                }
                                                                                else
                                                                                {
                                                                                    // The trailing 5 sets 13MonatslohnInklFerien only.
                                                                                    // The tests are not in numeric order: 31115 is
                                                                                    // checked before 31112. Each test compares against a
                                                                                    // different constant, so the order never changes
                                                                                    // which branch runs, and a new ID can be added
                                                                                    // anywhere in the chain without affecting the
                                                                                    // others.
                                                                                    if (pStdLohnBerechungsformelID == 31115)
                                                                                    {//1              1              1             = 31115   => Normalstunden + Ferien + Feiertage + 13. Monatslohn (inkl. Ferien)
                                                                                        StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                        StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                                        StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                                        StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                        StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                                                        StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = true;
                                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // The trailing 2 sets FerienInkl13Monatslohn only,
                                                                                        // so the Ferien amount includes 13. Monatslohn. The
                                                                                        // remaining five Inkl flags are written false, and
                                                                                        // all three switches are on.
                                                                                        if (pStdLohnBerechungsformelID == 31112)
                                                                                        {//1              1              1             = 31112   => Normalstunden + Ferien (inkl. 13. Monatslohn) + Feiertage + 13. Monatslohn
                                                                                            StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                            StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                                            StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = true;
                                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            // The trailing 4 sets FeiertagInkl13Monatslohn only,
                                                                                            // so Feiertage is computed on a base containing 13.
                                                                                            // Monatslohn. Ferien and 13. Monatslohn keep their
                                                                                            // own bases.
                                                                                            if (pStdLohnBerechungsformelID == 31114)
                                                                                            {//1              1              1             = 31114   => Normalstunden + Ferien + Feiertage (inkl. 13. Monatslohn) + 13. Monatslohn
                                                                                                StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                                                StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                                                StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                                                                StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = true;
                                                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                // The trailing 6 sets 13MonatslohnInklFeiertag only.
                                                                                                // With this branch, the digits 1 to 6 each appear
                                                                                                // once among 31111 to 31116, so every single
                                                                                                // inclusion between the three surcharges has its own
                                                                                                // five-digit ID.
                                                                                                if (pStdLohnBerechungsformelID == 31116)
                                                                                                {//1              1              1             = 31116   => Normalstunden + Ferien + Feiertage + 13. Monatslohn (inkl. Feiertage)
                                                                                                    StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                    StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                                                    StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                                                    StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                    StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                                                                    StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = true;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    // The six-digit IDs carry two inclusion digits after
                                                                                                    // 3111; here 1 and 5. Ferien includes Feiertage and
                                                                                                    // 13. Monatslohn includes Ferien, a chain from
                                                                                                    // Feiertage through Ferien into 13. Monatslohn. The
                                                                                                    // twelve six-digit IDs cover every pair of digits
                                                                                                    // except 1 with 3, 2 with 5 and 4 with 6, the pairs
                                                                                                    // that would make two surcharges include each other.
                                                                                                    if (pStdLohnBerechungsformelID == 311115)
                                                                                                    {//1              1              1             = 311115  => Normalstunden + Ferien (inkl. Feiertage) + Feiertage + 13. Monatslohn (inkl. Ferien)
                                                                                                        StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                        StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = true;
                                                                                                        StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                                                        StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                        StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                                                                        StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = true;
                                                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        // The digits 1 and 2 both belong to Ferien:
                                                                                                        // FerienInklFeiertag and FerienInkl13Monatslohn are
                                                                                                        // true, so the Ferien base contains both other
                                                                                                        // surcharges. Feiertage and 13. Monatslohn include
                                                                                                        // nothing, and their four Inkl flags are written
                                                                                                        // false.
                                                                                                        if (pStdLohnBerechungsformelID == 311112)
                                                                                                        {//1              1              1             = 311112  => Normalstunden + Ferien (inkl. Feiertage + 13. Monatslohn) + Feiertage + 13. Monatslohn
                                                                                                            StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                            StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = true;
                                                                                                            StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = true;
                                                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            // The digits 1 and 4 form a chain: Ferien includes
                                                                                                            // Feiertage, and Feiertage includes 13. Monatslohn.
                                                                                                            // FerienInklFeiertag and FeiertagInkl13Monatslohn
                                                                                                            // are true; 13. Monatslohn includes nothing.
                                                                                                            if (pStdLohnBerechungsformelID == 311114)
                                                                                                            {//1              1              1             = 311114  => Normalstunden + Ferien (inkl. Feiertage) + Feiertage (inkl. 13. Monatslohn) + 13. Monatslohn
                                                                                                                StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                                StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = true;
                                                                                                                StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                                                                StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                                StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                                                                                StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = true;
                                                                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                // The digits 1 and 6 make Feiertage part of two
                                                                                                                // bases: FerienInklFeiertag and
                                                                                                                // 13MonatslohnInklFeiertag are true. Feiertage
                                                                                                                // itself includes nothing, so both of its Inkl flags
                                                                                                                // are false.
                                                                                                                if (pStdLohnBerechungsformelID == 311116)
                                                                                                                {//1              1              1             = 311116  => Normalstunden + Ferien (inkl. Feiertage) + Feiertage + 13. Monatslohn (inkl. Feiertage)
                                                                                                                    StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                                    StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = true;
                                                                                                                    StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                                                                    StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                                    StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                                                                                    StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = true;
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    // The digits 3 and 5 make Ferien part of two bases:
                                                                                                                    // FeiertagInklFerien and 13MonatslohnInklFerien are
                                                                                                                    // true. Ferien itself includes nothing, and both
                                                                                                                    // Ferien Inkl flags are written false.
                                                                                                                    if (pStdLohnBerechungsformelID == 311135)
                                                                                                                    {//1              1              1             = 311135  => Normalstunden + Ferien + Feiertage (inkl. Ferien) + 13. Monatslohn (inkl. Ferien)
                                                                                                                        StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                                        StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                                                                        StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                                                                        StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                                        StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = true;
                                                                                                                        StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = true;
                                                                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        // The digits 2 and 3 form a chain: Feiertage
                                                                                                                        // includes Ferien, and Ferien includes 13.
                                                                                                                        // Monatslohn. FerienInkl13Monatslohn and
                                                                                                                        // FeiertagInklFerien are true; 13. Monatslohn
                                                                                                                        // includes nothing.
                                                                                                                        if (pStdLohnBerechungsformelID == 311123)
                                                                                                                        {//1              1              1             = 311123  => Normalstunden + Ferien (inkl. 13. Monatslohn) + Feiertage (inkl. Ferien) + 13. Monatslohn
                                                                                                                            StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                                            StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                                                                            StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = true;
                                                                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = true;
                                                                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            // The digits 3 and 4 both belong to Feiertage:
                                                                                                                            // FeiertagInklFerien and FeiertagInkl13Monatslohn
                                                                                                                            // are true, so the Feiertag base contains both other
                                                                                                                            // surcharges. The Ferien and 13. Monatslohn Inkl
                                                                                                                            // flags are all false.
                                                                                                                            if (pStdLohnBerechungsformelID == 311134)
                                                                                                                            {//1              1              1             = 311134  => Normalstunden + Ferien + Feiertage (inkl. Ferien + 13. Monatslohn) + 13. Monatslohn
                                                                                                                                StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                                                StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                                                                                StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                                                                                StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                                                StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = true;
                                                                                                                                StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = true;
                                                                                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                // The digits 3 and 6 form a chain: 13. Monatslohn
                                                                                                                                // includes Feiertage, and Feiertage includes Ferien.
                                                                                                                                // FeiertagInklFerien and 13MonatslohnInklFeiertag
                                                                                                                                // are true; Ferien includes nothing.
                                                                                                                                if (pStdLohnBerechungsformelID == 311136)
                                                                                                                                {//1              1              1             = 311136  => Normalstunden + Ferien + Feiertage (inkl. Ferien) + 13. Monatslohn (inkl. Feiertage)
                                                                                                                                    StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                                                    StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                                                                                    StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                                                                                    StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                                                    StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = true;
                                                                                                                                    StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                                                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = true;
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    // The digits 4 and 5 form a chain: Feiertage
                                                                                                                                    // includes 13. Monatslohn, and 13. Monatslohn
                                                                                                                                    // includes Ferien. FeiertagInkl13Monatslohn and
                                                                                                                                    // 13MonatslohnInklFerien are true; Ferien includes
                                                                                                                                    // nothing.
                                                                                                                                    if (pStdLohnBerechungsformelID == 311145)
                                                                                                                                    {//1              1              1             = 311145  => Normalstunden + Ferien + Feiertage (inkl. 13. Monatslohn) + 13. Monatslohn (inkl. Ferien)
                                                                                                                                        StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                                                        StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                                                                                        StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                                                                                        StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                                                        StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                                                                                                        StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = true;
                                                                                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = true;
                                                                                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                    {
                                                                                                                                        // The digits 5 and 6 both belong to 13. Monatslohn:
                                                                                                                                        // 13MonatslohnInklFerien and
                                                                                                                                        // 13MonatslohnInklFeiertag are true, so its base
                                                                                                                                        // contains both other surcharges. Ferien and
                                                                                                                                        // Feiertage include nothing.
                                                                                                                                        if (pStdLohnBerechungsformelID == 311156)
                                                                                                                                        {//1              1              1             = 311156  => Normalstunden + Ferien + Feiertage + 13. Monatslohn (inkl. Ferien + Feiertage)
                                                                                                                                            StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                                                            StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                                                                                            StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                                                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                                                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = true;
                                                                                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = true;
                                                                                                                                        }
                                                                                                                                        else
                                                                                                                                        {
                                                                                                                                            // The digits 2 and 4 make 13. Monatslohn part of two
                                                                                                                                            // bases: FerienInkl13Monatslohn and
                                                                                                                                            // FeiertagInkl13Monatslohn are true. 13. Monatslohn
                                                                                                                                            // itself includes nothing, so both of its Inkl flags
                                                                                                                                            // are false.
                                                                                                                                            if (pStdLohnBerechungsformelID == 311124)
                                                                                                                                            {//1              1              1             = 311124  => Normalstunden + Ferien (inkl. 13. Monatslohn) + Feiertage (inkl. 13. Monatslohn) + 13. Monatslohn
                                                                                                                                                StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                                                                StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                                                                                                StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = true;
                                                                                                                                                StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                                                                StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                                                                                                                StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = true;
                                                                                                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                                                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                                                                                            }
                                                                                                                                            else
                                                                                                                                            {
                                                                                                                                                // The digits 2 and 6 form a chain: Ferien includes
                                                                                                                                                // 13. Monatslohn, and 13. Monatslohn includes
                                                                                                                                                // Feiertage. FerienInkl13Monatslohn and
                                                                                                                                                // 13MonatslohnInklFeiertag are true, and this is the
                                                                                                                                                // last six-digit ID in the chain.
                                                                                                                                                if (pStdLohnBerechungsformelID == 311126)
                                                                                                                                                {//1              1              1             = 311126  => Normalstunden + Ferien (inkl. 13. Monatslohn) + Feiertage + 13. Monatslohn (inkl. Feiertage)
                                                                                                                                                    StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                                                                    StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                                                                                                    StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = true;
                                                                                                                                                    StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                                                                    StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                                                                                                                    StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                                                                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                                                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = true;
                                                                                                                                                }
                                                                                                                                                else
                                                                                                                                                {
                                                                                                                                                    // The seven-digit IDs carry three inclusion digits
                                                                                                                                                    // after 3111; here 1, 5 and 6. Ferien includes
                                                                                                                                                    // Feiertage, and 13. Monatslohn includes both Ferien
                                                                                                                                                    // and Feiertage. Across the seven-digit IDs, each
                                                                                                                                                    // one takes one digit from each of the pairs 1/3,
                                                                                                                                                    // 2/5 and 4/6. None forms a ring in which each of
                                                                                                                                                    // the three surcharges includes the next.
                                                                                                                                                    if (pStdLohnBerechungsformelID == 3111156)
                                                                                                                                                    {//1              1              1             = 3111156 => Normalstunden + Ferien (inkl. Feiertage) + Feiertage + 13. Monatslohn (inkl. Ferien + Feiertage)
                                                                                                                                                        StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                                                                        StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = true;
                                                                                                                                                        StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                                                                                                        StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                                                                        StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                                                                                                                        StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                                                                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = true;
                                                                                                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = true;
                                                                                                                                                    }
                                                                                                                                                    else
                                                                                                                                                    {
                                                                                                                                                        // The digits 3, 5 and 6: Feiertage includes Ferien,
                                                                                                                                                        // and 13. Monatslohn includes Ferien and Feiertage.
                                                                                                                                                        // Ferien includes nothing, so both Ferien Inkl flags
                                                                                                                                                        // are false and 13. Monatslohn sits at the top of
                                                                                                                                                        // the chain.
                                                                                                                                                        if (pStdLohnBerechungsformelID == 3111356)
                                                                                                                                                        {//1              1              1             = 3111356 => Normalstunden + Ferien + Feiertage (inkl. Ferien) + 13. Monatslohn (inkl. Ferien + Feiertage)
                                                                                                                                                            StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                                                                            StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                                                                                                            StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                                                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = true;
                                                                                                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                                                                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = true;
                                                                                                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = true;
                                                                                                                                                        }
                                                                                                                                                        else
                                                                                                                                                        {
                                                                                                                                                            // The digits 1, 2 and 4: Ferien includes Feiertage
                                                                                                                                                            // and 13. Monatslohn, and Feiertage includes 13.
                                                                                                                                                            // Monatslohn. 13. Monatslohn includes nothing, and
                                                                                                                                                            // Ferien sits at the top.
                                                                                                                                                            if (pStdLohnBerechungsformelID == 3111124)
                                                                                                                                                            {//1              1              1             = 3111124 => Normalstunden + Ferien (inkl. Feiertage + 13. Monatslohn) + Feiertage (inkl. 13. Monatslohn) + 13. Monatslohn
                                                                                                                                                                StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                                                                                StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = true;
                                                                                                                                                                StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = true;
                                                                                                                                                                StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                                                                                StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                                                                                                                                StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = true;
                                                                                                                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                                                                                                                StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                                                                                                            }
                                                                                                                                                            else
                                                                                                                                                            {
                                                                                                                                                                // The digits 1, 2 and 6: Ferien includes Feiertage
                                                                                                                                                                // and 13. Monatslohn, and 13. Monatslohn includes
                                                                                                                                                                // Feiertage. Feiertage includes nothing, so both
                                                                                                                                                                // Feiertag Inkl flags are written false.
                                                                                                                                                                if (pStdLohnBerechungsformelID == 3111126)
                                                                                                                                                                {//1              1              1             = 3111126 => Normalstunden + Ferien (inkl. Feiertage + 13. Monatslohn) + Feiertage + 13. Monatslohn (inkl. Feiertage)
                                                                                                                                                                    StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                                                                                    StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = true;
                                                                                                                                                                    StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = true;
                                                                                                                                                                    StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                                                                                    StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = false;
                                                                                                                                                                    StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = false;
                                                                                                                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                                                                                                                    StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = true;
                                                                                                                                                                }
                                                                                                                                                                else
                                                                                                                                                                {
                                                                                                                                                                    // The digits 3, 4 and 5: Feiertage includes Ferien
                                                                                                                                                                    // and 13. Monatslohn, and 13. Monatslohn includes
                                                                                                                                                                    // Ferien. Ferien includes nothing, and Feiertage
                                                                                                                                                                    // sits at the top of the chain.
                                                                                                                                                                    if (pStdLohnBerechungsformelID == 3111345)
                                                                                                                                                                    {//1              1              1             = 3111345 => Normalstunden + Ferien + Feiertage (inkl. Ferien + 13. Monatslohn) + 13. Monatslohn (inkl. Ferien)
                                                                                                                                                                        StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                                                                                        StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                                                                                                                        StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = false;
                                                                                                                                                                        StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                                                                                        StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = true;
                                                                                                                                                                        StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = true;
                                                                                                                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = true;
                                                                                                                                                                        StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                                                                                                                    }
                                                                                                                                                                    else
                                                                                                                                                                    {
                                                                                                                                                                        // The digits 2, 3 and 4: Feiertage includes Ferien
                                                                                                                                                                        // and 13. Monatslohn, and Ferien includes 13.
                                                                                                                                                                        // Monatslohn. This is the last test. An ID that
                                                                                                                                                                        // matches none of the branches leaves the defaults
                                                                                                                                                                        // in place and writes nothing to the log, because
                                                                                                                                                                        // only exceptions are logged.
                                                                                                                                                                        if (pStdLohnBerechungsformelID == 3111234)
                                                                                                                                                                        {//1              1              1             = 3111234 => Normalstunden + Ferien (inkl. 13. Monatslohn) + Feiertage (inkl. Ferien + 13. Monatslohn) + 13. Monatslohn
                                                                                                                                                                            StdLohnBerechnungsFlag.StdLohnFerienZuschlagAktiv = true;
                                                                                                                                                                            StdLohnBerechnungsFlag.StdLohnFerienInklFeiertagAktiv = false;
                                                                                                                                                                            StdLohnBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv = true;
                                                                                                                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagsZuschlagAktiv = true;
                                                                                                                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagInklFerienAktiv = true;
                                                                                                                                                                            StdLohnBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv = true;
                                                                                                                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnZuschlagAktiv = true;
                                                                                                                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv = false;
                                                                                                                                                                            StdLohnBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv = false;
                                                                                                                                                                        }
                                                                                                                                                                    }
                                                                                                                                                                }
                                                                                                                                                            }
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // GetBaseException reaches the innermost exception, so the log entry shows the
                // root cause and not an outer wrapper. The exception is not rethrown. A caller
                // therefore receives the partly written object and cannot tell this case from a
                // normal result except through the log.
                AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), false);
            }
            // Reached on every path that does not throw out of the method, whether a branch
            // matched, no branch matched, the ID was null or the catch ran.
            return StdLohnBerechnungsFlag;
        }
        #endregion
    }
}

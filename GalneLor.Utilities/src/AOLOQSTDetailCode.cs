/*
 * Builds lists of one-letter detail codes A to J, each with a localized label and a Display text
 * of the form code, " - ", label. One factory returns all ten codes; three others return the
 * gross-wage subset (A, D to H), the deduction subset (B, C) and the other-allowance subset (I,
 * J). Together the three subsets cover each code exactly once. Every call creates new objects and
 * fills Display after adding the entries, so callers may change the returned items without
 * affecting later calls.
 */
using System.Collections.Generic;

namespace GalneLor.Utilities;

public class AOLOQSTDetailCode
{
    /// <summary>
    /// Letter key; unlike the integer-ID types beside it, codes here are strings.
    /// </summary>
    public string? Code { get; set; }
    public string? Bezeichnung { get; set; }
    /// <summary>
    /// Filled only by the factories below; an object created elsewhere keeps it null until it is
    /// set.
    /// </summary>
    public string? Display { get; set; }

    /// <summary>
    /// Returns the ten codes in alphabetical order, A through J.
    /// </summary>
    public static List<AOLOQSTDetailCode> GetListQSTDetailCodeAlle()
    {
        List<AOLOQSTDetailCode> mList = new List<AOLOQSTDetailCode>();

        mList.Add(new AOLOQSTDetailCode { Code = "A", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_A_QSTLohn });
        mList.Add(new AOLOQSTDetailCode { Code = "B", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_B_QSTBetrag });
        mList.Add(new AOLOQSTDetailCode { Code = "C", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_C_KirchensteuerGE });
        mList.Add(new AOLOQSTDetailCode { Code = "D", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_D_Abgangsentschaedigung });
        mList.Add(new AOLOQSTDetailCode { Code = "E", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_E_UnregelmaessigeLeistungen });
        mList.Add(new AOLOQSTDetailCode { Code = "F", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_F_Beteiligungsrechte });
        mList.Add(new AOLOQSTDetailCode { Code = "G", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_G_VREntschaedigungen });
        mList.Add(new AOLOQSTDetailCode { Code = "H", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_H_Familienzulagen });
        mList.Add(new AOLOQSTDetailCode { Code = "I", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_I_EffektiveSpesen });
        mList.Add(new AOLOQSTDetailCode { Code = "J", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_J_Pauschalspesen });

        // Composes Display once the list is filled. For code B it becomes "B - " followed by the
        // COM_QSTDetailCode_B_QSTBetrag text.
        foreach (var m in mList)
        {
            m.Display = m.Code + " - " + m.Bezeichnung;
        }

        return mList;
    }

    public static List<AOLOQSTDetailCode> GetListQSTDetailCodeBruttolohn()
    {
        List<AOLOQSTDetailCode> mList = new List<AOLOQSTDetailCode>();

        mList.Add(new AOLOQSTDetailCode { Code = "A", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_A_QSTLohn });
        mList.Add(new AOLOQSTDetailCode { Code = "D", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_D_Abgangsentschaedigung });
        mList.Add(new AOLOQSTDetailCode { Code = "E", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_E_UnregelmaessigeLeistungen });
        mList.Add(new AOLOQSTDetailCode { Code = "F", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_F_Beteiligungsrechte });
        mList.Add(new AOLOQSTDetailCode { Code = "G", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_G_VREntschaedigungen });
        mList.Add(new AOLOQSTDetailCode { Code = "H", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_H_Familienzulagen });

        foreach (var m in mList)
        {
            m.Display = m.Code + " - " + m.Bezeichnung;
        }

        return mList;
    }   

    /// <summary>
    /// Deduction subset: B and C only.
    /// </summary>
    public static List<AOLOQSTDetailCode> GetListQSTDetailCodeAbzuege()
    {
        List<AOLOQSTDetailCode> mList = new List<AOLOQSTDetailCode>();

        mList.Add(new AOLOQSTDetailCode { Code = "B", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_B_QSTBetrag });
        mList.Add(new AOLOQSTDetailCode { Code = "C", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_C_KirchensteuerGE });

        foreach (var m in mList)
        {
            m.Display = m.Code + " - " + m.Bezeichnung;
        }

        return mList;
    }   

    public static List<AOLOQSTDetailCode> GetListQSTDetailCodeSonstigeZulagen()
    {
        List<AOLOQSTDetailCode> mList = new List<AOLOQSTDetailCode>();

        mList.Add(new AOLOQSTDetailCode { Code = "I", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_I_EffektiveSpesen });
        mList.Add(new AOLOQSTDetailCode { Code = "J", Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTDetailCode_J_Pauschalspesen });

        foreach (var m in mList)
        {
            m.Display = m.Code + " - " + m.Bezeichnung;
        }

        return mList;
    }
}

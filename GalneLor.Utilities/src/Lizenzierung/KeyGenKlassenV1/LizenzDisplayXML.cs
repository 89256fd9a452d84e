/*
 * Holds one display row for a license, made of a status image and four text fields; all are plain
 * auto-properties that raise no change notification.
 */
using GalneLor.Global;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSToken;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Data.Common;
using System.Windows;
using System.Windows.Media;

namespace GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1;

public class LizenzDisplayXML
{
    public LizenzDisplayXML()
    {
        // The image may stay null, while every text starts empty, so bindings to the texts never
        // see null on a new instance.
        BildStatus          = null          ;
        Modul               = string.Empty  ;
        Auspraegung         = string.Empty  ;
        LizenzTypStatus     = string.Empty  ;
        Benutzer            = string.Empty  ;
    }

    public ImageSource? BildStatus  { get; set; }
    public string   Modul           { get; set; }
    public string   Auspraegung     { get; set; }
    public string   LizenzTypStatus { get; set; }
    public string   Benutzer        { get; set; }
}

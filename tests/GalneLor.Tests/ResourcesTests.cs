using System.Resources;
using GalneLor.Resources.Resources;
using Xunit;

namespace GalneLor.Tests;

public class ResourcesTests
{
    [Fact]
    public void AOResource_ReturnsTextOfKey()
    {
        Assert.Equal("Erneute Statusabfrage", AOResource.BUT_Erneute_Statusabfrage);
        Assert.Equal("Ferienentschädigung berechnen", AOResource.BUT_Ferienentschaedigung_berechnen);
    }

    // The payouts grid, report 6130 and the run titles append the run number to this text themselves.
    [Fact]
    public void LohnlaufNr_OhnePlatzhalter_NimmtAngehaengteNummer()
    {
        Assert.Equal("Januar - Lohnlauf-Nr. 1", "Januar - " + AOResource.TXT_Lohnlauf_Nr + " " + 1);
    }

    [Fact]
    public void ImagePackUri_ResolvesToPngInAssemblyResources()
    {
        // AOUImgResources' fallback picture: pack://application:,,,/GalneLor.Resources;component/Images/16x16/picture-help.png
        const string name = "images/16x16/picture-help.png";
        var asm = typeof(AOResource).Assembly;
        using var stream = asm.GetManifestResourceStream("GalneLor.Resources.g.resources");
        Assert.NotNull(stream);
        using var reader = new ResourceReader(stream);
        reader.GetResourceData(name, out _, out var data);
        // Stream resources carry a 4-byte length before the file bytes.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, data.Skip(4).Take(4).ToArray());
    }
}

/*
 * Reads facts about the running machine, keeps a saved window position on the present screens, and
 * converts, scales and rotates pictures. The machine helpers catch their own exceptions, log them
 * as warnings and fall back to an empty string, false or "Desktop". The picture helpers build on
 * each other: rotation decodes the bytes with ConvertByteArrayToImage, turns the image, and
 * encodes it again with CovertImageToByteArray, so a rotated picture always comes back as PNG
 * whatever its input format.
 */
using GalneLor.Global;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows;
using Image = System.Drawing.Image;
using Size = System.Drawing.Size;

namespace GalneLor.Utilities
{
    /// <summary>
    /// AOUTools: the machine (identifiers for the licence fingerprint, network), window positions
    /// and pictures.
    /// </summary>
    public static partial class AOUTools
    {
        #region Machine

        /// <summary>The first value of a WMI class property, e.g. ("Win32_BIOS", "SerialNumber"); empty if none.</summary>
        public static string GetIidentifier(string pWmiKlasse, string pEigenschaft)
        {
            try
            {
                // WMI exists only on Windows, so other platforms get the same empty result as a
                // missing value.
                if (!OperatingSystem.IsWindows())
                {
                    return string.Empty;
                }

                using ManagementClass managementClass = new ManagementClass(pWmiKlasse);
                // Instances whose property is null are skipped, so the first instance that has a
                // value wins.
                foreach (ManagementBaseObject instance in managementClass.GetInstances())
                {
                    object value = instance[pEigenschaft];
                    if (value != null)
                    {
                        return value.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // An unknown class or property name ends up here and gives an empty string.
                AALGlobalLog.Write(TraceLevel.Warning, ex.GetBaseException().Message);
            }

            return string.Empty;
        }

        public static string GetHostname()
        {
            return Dns.GetHostName();
        }

        /// <summary>The machine's first IPv4 address, empty without one.</summary>
        public static string GetLocalIPAddress()
        {
            try
            {
                // The host entry can also list IPv6 addresses, so only InterNetwork (IPv4) ones
                // are taken.
                IPAddress address = Dns.GetHostEntry(Dns.GetHostName()).AddressList.FirstOrDefault(f => f.AddressFamily == AddressFamily.InterNetwork);
                return address?.ToString() ?? string.Empty;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Warning, ex.GetBaseException().Message);
                return string.Empty;
            }
        }

        /// <summary>"Laptop" for a machine with a battery, else "Desktop".</summary>
        public static string GetGeraeteTyp()
        {
            try
            {
                if (OperatingSystem.IsWindows())
                {
                    // Any machine that reports a battery counts as a laptop.
                    return System.Windows.Forms.SystemInformation.PowerStatus.BatteryChargeStatus.HasFlag(System.Windows.Forms.BatteryChargeStatus.NoSystemBattery)
                        ? "Desktop"
                        : "Laptop";
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Warning, ex.GetBaseException().Message);
            }

            // Reached on non-Windows platforms and after a failure, so "Desktop" is also the
            // default.
            return "Desktop";
        }

        /// <summary>True when a network connection other than loopback is up.</summary>
        public static bool CheckInternetConnectionNeu()
        {
            try
            {
                // The cheap availability check runs first; the scan then also rules out tunnel
                // adapters. No remote host is contacted, so this reports a local link, not
                // reachability.
                return NetworkInterface.GetIsNetworkAvailable()
                       && NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                                                                              && n.NetworkInterfaceType != NetworkInterfaceType.Loopback
                                                                              && n.NetworkInterfaceType != NetworkInterfaceType.Tunnel);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Warning, ex.GetBaseException().Message);
                return false;
            }
        }

        #endregion

        #region Windows

        /// <summary>
        /// Keeps a saved window position on the screens there are now (a screen may have been
        /// removed since): a position outside the virtual screen is moved to its top left corner.
        /// </summary>
        public static AALStrukFensterPositionen CheckFensterPositionen(double pTop, double pLeft)
        {
            AALStrukFensterPositionen result = new AALStrukFensterPositionen { Top = pTop, Left = pLeft };

            // Virtual-screen values can be negative when a monitor lies left of or above the
            // primary one. With left -1920 and width 3840, right is 1920, so a saved left of 2500
            // becomes -1920.
            double left = SystemParameters.VirtualScreenLeft;
            double top = SystemParameters.VirtualScreenTop;
            double right = left + SystemParameters.VirtualScreenWidth;
            double bottom = top + SystemParameters.VirtualScreenHeight;

            // The NaN test is needed because every comparison with NaN is false, so NaN would pass
            // the range tests. The right edge is exclusive.
            if (double.IsNaN(pLeft) || pLeft < left || pLeft >= right)
            {
                result.Left = left;
            }

            // Top is checked independently of left, so only the axis that is out of range is
            // reset.
            if (double.IsNaN(pTop) || pTop < top || pTop >= bottom)
            {
                result.Top = top;
            }

            return result;
        }

        #endregion

        #region Pictures

        public static Image ConvertByteArrayToImage(byte[] pBytes)
        {
            // Null and empty input give null; invalid bytes are not caught, so Image.FromStream
            // throws.
            if (pBytes == null || pBytes.Length == 0)
            {
                return null;
            }

            using MemoryStream stream = new MemoryStream(pBytes);
            // The decoded image is copied into a new Bitmap because a GDI+ image needs its stream
            // while it lives; the copy outlives the disposed MemoryStream.
            return new System.Drawing.Bitmap(Image.FromStream(stream));
        }

        /// <summary>The picture as PNG bytes.</summary>
        public static byte[] CovertImageToByteArray(Image pImage)
        {
            if (pImage == null)
            {
                return null;
            }

            using MemoryStream stream = new MemoryStream();
            pImage.Save(stream, ImageFormat.Png);
            return stream.ToArray();
        }

        /// <summary>Scales a picture to the size, keeping its proportions when asked.</summary>
        public static Image ResizeImage(Image pImage, Size pSize, bool pSeitenverhaeltnisBeibehalten)
        {
            if (pImage == null)
            {
                return null;
            }

            int width = pSize.Width;
            int height = pSize.Height;
            if (pSeitenverhaeltnisBeibehalten)
            {
                // The smaller ratio fits the whole picture inside the box. For example, 400×200
                // into 100×100 gives min(0.25, 0.5) = 0.25, so the result is 100×50.
                float factor = Math.Min((float)pSize.Width / pImage.Width, (float)pSize.Height / pImage.Height);
                // Math.Max keeps at least one pixel, so 1000×10 into 100×100 gives 100×1 rather
                // than a zero height, which Bitmap rejects.
                width = Math.Max(1, (int)(pImage.Width * factor));
                height = Math.Max(1, (int)(pImage.Height * factor));
            }

            // Without keeping proportions, the picture is stretched to exactly pSize.
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height);
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(pImage, 0, 0, width, height);
            }

            return bitmap;
        }

        public static byte[] Bild90GradLinksDrehen(byte[] pBild)
        {
            // Rotate270 turns clockwise by 270°, which is 90° to the left.
            return BildDrehen(pBild, System.Drawing.RotateFlipType.Rotate270FlipNone);
        }

        public static byte[] Bild90GradRechtsDrehen(byte[] pBild)
        {
            return BildDrehen(pBild, System.Drawing.RotateFlipType.Rotate90FlipNone);
        }

        private static byte[] BildDrehen(byte[] pBild, System.Drawing.RotateFlipType pDrehung)
        {
            Image image = ConvertByteArrayToImage(pBild);
            if (image == null)
            {
                // Null or empty bytes are handed back unchanged instead of null.
                return pBild;
            }

            image.RotateFlip(pDrehung);
            return CovertImageToByteArray(image);
        }

        #endregion
    }
}

/*
 * Lists the four UVG insurance scopes, IDs 0 to 3 with localized labels, and exposes the ID 1
 * entry as a default. ID 0 is a real entry meaning not insured, so 0 is a valid choice here.
 */
using System.Collections.Generic;
//Helper
using GalneLor.Global;
//Resource
using GalneLor.Resources.Resources;

namespace GalneLor.Utilities
{
    public class AOLOUVGVersicherungsumfang
    {
        public AOLOUVGVersicherungsumfang()
        {
        }

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>The full cover (BUV and NBUV with NBUV deduction, ID 1) a new employee starts with.</summary>
        public static AOLOUVGVersicherungsumfang Umfang24 => GetListUVGVersicherungsumfang().Find(f => f.ID == 1);

        /// <summary>
        /// Each call creates new instances, so Umfang24 returns a different object every time;
        /// compare entries by ID.
        /// </summary>
        public static List<AOLOUVGVersicherungsumfang> GetListUVGVersicherungsumfang()
        {
            return new List<AOLOUVGVersicherungsumfang>()
            {
                new AOLOUVGVersicherungsumfang(){ID=0, Bezeichnung=AOResource.COM_UVGVersicherungsumfang_NichtUVGVersichert },
                new AOLOUVGVersicherungsumfang(){ID=1, Bezeichnung=AOResource.COM_UVGVersicherungsumfang_BUVNBUVmitNBUVAbzug },
                new AOLOUVGVersicherungsumfang(){ID=2, Bezeichnung=AOResource.COM_UVGVersicherungsumfang_BUVNBUVohneNBUVAbzug },
                new AOLOUVGVersicherungsumfang(){ID=3, Bezeichnung=AOResource.COM_UVGVersicherungsumfang_NurBUVVersichert }
            };
        }
    }
}

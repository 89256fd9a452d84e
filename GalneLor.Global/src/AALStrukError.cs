/*
 * An error result with a flag, two optional numeric codes and a message; a new instance reads as
 * no error because Error starts false, not null.
 */
namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukError
    {
        public AALStrukError()
        {
            // Inhalt
            Error = false;

            ErrorCode = default(int?);

            HResult = default(int?);

            Message = string.Empty;
        }

        public bool? Error { get; set; }

        public int? ErrorCode { get; set; }

        public int? HResult { get; set; }

        public string Message { get; set; }
    }
}

// Stand-in for the platform SDK's diagnostic arguments, enum validation and exception
// (Torritix.GalveVex.Sdk.Common, Torritix.GalveVex.Sdk.Exceptions), written from the library's calls.
namespace Torritix.GalveVex.Sdk.Exceptions
{
    /// <summary>
    /// The platform's exception for a misused or failed plugin call.
    /// </summary>
    public class DtpException : Exception
    {
        public DtpException(string message) : base(message)
        {
        }
    }
}

namespace Torritix.GalveVex.Sdk.Common
{
    using Torritix.GalveVex.Sdk.Exceptions;

    /// <summary>
    /// Arguments of one diagnostic run; DiagnosticType is a value of the diagnostic's own enum.
    /// </summary>
    public interface IDiagnosticArguments
    {
        Enum DiagnosticType { get; }
    }

    public static class EnumValidator
    {
        /// <exception cref="DtpException">The value is not defined by its enum.</exception>
        public static void Validate(Enum value)
        {
            if (!Enum.IsDefined(value.GetType(), value))
            {
                throw new DtpException($"{value} is not a defined value of {value.GetType().Name}.");
            }
        }
    }
}

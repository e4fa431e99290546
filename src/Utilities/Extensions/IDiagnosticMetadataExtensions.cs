using Torritix.GalveVex.Sdk.Common;
using Torritix.GalveVex.Sdk.Common.Identifiers;
using Torritix.GalveVex.Sdk.Exceptions;
using Torritix.GalveVex.Sdk.Logger;
using Torritix.GalveVex.Metadata;

namespace Torritix.GalveVex.Common.Utilities.Extensions
{
    /// <summary>
    /// Utilities for <see cref="IDiagnosticDatatypeMetadata"/>
    /// </summary>
    public static class IDiagnosticMetadataExtensions
    {
        /// <summary>
        /// Validates a diagnostic metadata object.
        /// </summary>
        /// <param name="metadata">The metadata to validate.</param>
        /// <exception cref="DtpException">If there are any validation errors.</exception>
        public static void Validate(this IDiagnosticDatatypeMetadata metadata)
        {
            // Checks run in order and stop at the first failure, so Name is validated first
            // because later messages include it.
            if (string.IsNullOrWhiteSpace(metadata.Name))
            {
                throw new DtpException("Property Name was empty.");
            }

            if (metadata.DatatypeId == null)
            {
                throw new DtpException($"Property {nameof(metadata.DatatypeId)} was empty for type {metadata.Name}.");
            }

            // A PluginId of Guid.Empty counts as missing, the same as a null.
            if (metadata.PluginId == Guid.Empty)
            {
                throw new DtpException($"Property {nameof(metadata.PluginId)} was empty for type {metadata.Name}.");
            }

            if (metadata.Version == null)
            {
                throw new DtpException($"Property {nameof(metadata.Version)} was empty for type {metadata.Name}.");
            }

            // CommodityType is checked after the required identity fields.
            EnumValidator.Validate(metadata.CommodityType);

            // A null ArgumentType is allowed; when set, it must implement IDiagnosticArguments
            // directly or through inheritance.
            if (metadata.ArgumentType != null && !metadata.ArgumentType.GetInterfaces().Contains(typeof(IDiagnosticArguments)))
            {
                throw new DtpException($"Property {nameof(metadata.ArgumentType)} was not a valid {nameof(IDiagnosticArguments)} class.");
            }
        }

        /// <summary>
        /// Gets the Guid associated with the IDiagnosticDatatypeMetadata.DatatypeId
        /// </summary>
        public static Guid GetDatatypeGuid(this IDiagnosticDatatypeMetadata metadata)
        {
            // The validation should occur to make sure this isn't null
            return metadata.DatatypeId!.Value;
        }
    }
}

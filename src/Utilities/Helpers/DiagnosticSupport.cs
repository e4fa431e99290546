using System;

namespace Torritix.GalveVex.Common.Utilities.Helpers;

/// <summary>
/// Represents a diagnostic that is supported by an item.
/// </summary>
/// <param name="ItemId">The identifier of the item that is being diagnosed.</param>
/// <param name="DiagnosticType">The datatype of the diagnostic.</param>
public record DiagnosticSupport(string ItemId, Enum[] DiagnosticType);

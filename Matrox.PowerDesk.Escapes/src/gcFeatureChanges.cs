using System;

namespace Matrox.PowerDesk.Escapes;

/// <summary>
/// Blank structure used by multiple functions.
/// </summary>
[Serializable]
public class gcFeatureChanges {
    /// <summary>
    /// Handle of features that have changed.
    /// </summary>
    public uint hFeature;
    /// <summary>
    /// Bitmask to signal changes.
    /// </summary>
    public int fChanges;
}

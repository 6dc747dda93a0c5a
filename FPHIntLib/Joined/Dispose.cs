// Dispose helpers the wrappers call and nobody defines: each frees the native object its wrapper
// made (objects borrowed from a dataset are freed with the dataset).
using NativeCore;

public unsafe partial class ChannelTableWrapper
{
    void dim() { Mem.Free(pChannelTable); pChannelTable = null; }
}

public unsafe partial class QuickNameTableWrapper
{
    void DestroyThis() { NativeMethods.Delete(pQuickNameTable); pQuickNameTable = null; }
}

public unsafe partial class TransducerWrapper
{
    void DestroyUnmanagedObject() { libvcrt.TransducerDelete(pTransducer); pTransducer = null; }
}

public unsafe partial class WizardWrapper
{
    void DestroyUnmanagedObject() { Mem.Free(pUnmanWizardMeasSet); pUnmanWizardMeasSet = null; }

    /// <summary>The measurement set holds dataset ids only; the datasets are read through the
    /// dataset wrappers' FromFile/FromMemory, so there is nothing to register.</summary>
    void RegisterDatasetCreateFuncs() { }
}

public unsafe partial class SaMarkerPeakSearchWrapper
{
    void DisposeManaged() { Mem.Free(pMarkerPeakSearcherFrequency); pMarkerPeakSearcherFrequency = null; }
}

public unsafe partial class WaterfallDOBWrapper
{
    /// <summary>The waterfall belongs to its dataset.</summary>
    void __Dispose() { }
}

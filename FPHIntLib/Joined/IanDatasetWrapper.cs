// The interference analyser's dataset, read by NorviRio's InterferenceAnalyzer classes: the shape of
// SaDatasetWrapper with the waterfall parts, so it is one. Its block is the analyser's layout
// (setup, two traces and their memory traces, the result objects and the waterfall) under its own
// kind and mode (stubs/NativeCore/Format.cs).
using System.IO;
using NativeCore;

public unsafe partial class IanDatasetWrapper : SaDatasetWrapper
{
    bool ownsIanDataset;

    public IanDatasetWrapper(Osl.SA.SaDataset* ds) : base(ds) { }

    public static new IanDatasetWrapper FromMemory(byte[] data)
    {
        return new IanDatasetWrapper((Osl.SA.SaDataset*)Datasets.FromBytes(data, DatasetLayout.InterferenceAnalyzer)) { ownsIanDataset = true };
    }
    public static new IanDatasetWrapper FromFile(string filename) { return FromMemory(File.ReadAllBytes(filename)); }

    protected override void Dispose(bool disposing)
    {
        if (disposing && ownsIanDataset) Mem.Free(GetInternalDataPointer());
        ownsIanDataset = false;
        base.Dispose(disposing);
    }
}

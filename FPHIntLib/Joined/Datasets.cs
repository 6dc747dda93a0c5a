// Dataset members the wrappers call and nobody defines: reading and writing a dataset in the native
// core's format (stubs/NativeCore/Format.cs describes it) and freeing the dataset a wrapper made.
using System.IO;
using NativeCore;

public unsafe partial class SaDatasetWrapper
{
    bool ownsDataset;

    /// <summary>The dataset that hands out views over this wrapper and frees it when it is
    /// finalized. Each view holds the wrapper, so this keeps the dataset alive while a view is.</summary>
    public object Owner;

    public static SaDatasetWrapper FromMemory(byte[] data)
    {
        return new SaDatasetWrapper((Osl.SA.SaDataset*)Datasets.FromBytes(data, DatasetLayout.SpectrumAnalyzer)) { ownsDataset = true };
    }
    public static SaDatasetWrapper FromFile(string filename) { return FromMemory(File.ReadAllBytes(filename)); }
    public byte[] ToMemory() { return Datasets.ToBytes(pUnmanSaDataset); }

    /// <summary>Clears the dirty flag and writes the dataset; false, the flag kept, if the file
    /// cannot be written.</summary>
    public bool SaveToFile(string filename)
    {
        bool dirty = DirtyFlag();
        Dirty.Clear(pUnmanSaDataset);
        try { File.WriteAllBytes(filename, ToMemory()); return true; }
        catch (System.Exception e) when (e is IOException || e is System.UnauthorizedAccessException)
        {
            if (dirty) Dirty.Mark(pUnmanSaDataset);
            return false;
        }
    }

    void __Dispose()
    {
        if (ownsDataset) Mem.Free(pUnmanSaDataset);
        ownsDataset = false;
    }
}

public unsafe partial class PmDatasetWrapper
{
    bool ownsDataset;

    /// <summary>The dataset that frees this wrapper, kept alive by it as by SaDatasetWrapper.Owner.</summary>
    public object Owner;

    public static PmDatasetWrapper FromMemory(byte[] data)
    {
        return new PmDatasetWrapper((Osl.SA.PmDataset*)Datasets.FromBytes(data, DatasetLayout.PowerMeter)) { ownsDataset = true };
    }
    public static PmDatasetWrapper FromFile(string filename) { return FromMemory(File.ReadAllBytes(filename)); }
    public byte[] ToMemory() { return Datasets.ToBytes(pUnmanPmDataset); }

    /// <summary>Writes the dataset and clears its dirty flag; false if the file cannot be written.</summary>
    public bool SaveToFile(string filename)
    {
        var ds = (Osl.SA.SaDataset*)pUnmanPmDataset;
        bool dirty = ds->refDirtyFlag();
        ds->refDirtyFlag(false);
        try { File.WriteAllBytes(filename, ToMemory()); return true; }
        catch (IOException) { }
        catch (System.UnauthorizedAccessException) { }
        ds->refDirtyFlag(dirty);
        return false;
    }

    void DisposeManaged()
    {
        if (ownsDataset) Mem.Free(pUnmanPmDataset);
        ownsDataset = false;
    }
}

public unsafe partial class AmaDatasetWrapper
{
    bool ownsDataset;

    /// <summary>The dataset that frees this wrapper, kept alive by it as by SaDatasetWrapper.Owner.</summary>
    public object Owner;

    public static AmaDatasetWrapper FromMemory(byte[] data)
    {
        return new AmaDatasetWrapper((Osl.SA.AmaDataset*)Datasets.FromBytes(data, DatasetLayout.AmaAnalyzer)) { ownsDataset = true };
    }
    public static AmaDatasetWrapper FromFile(string filename) { return FromMemory(File.ReadAllBytes(filename)); }
    public byte[] ToMemory() { return Datasets.ToBytes(pUnmanAmaDataset); }

    /// <summary>Writes the dataset; false if the file cannot be written.</summary>
    public bool SaveToFile(string filename)
    {
        try { File.WriteAllBytes(filename, ToMemory()); }
        catch (IOException) { return false; }
        catch (System.UnauthorizedAccessException) { return false; }
        return true;
    }

    void dil()
    {
        if (ownsDataset) Mem.Free(pUnmanAmaDataset);
        ownsDataset = false;
    }
}

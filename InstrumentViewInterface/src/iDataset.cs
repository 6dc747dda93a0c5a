/*
 * Gives typed access to one instrument dataset's objects and saves the dataset either to a file or
 * as a byte array.
 */
using System;
using System.Collections.Generic;

namespace InstrumentViewInterface
{
    /// <summary>
    /// Defines a dataset of an instrument
    /// </summary>
    public interface iDataset
    {
        T GetObject<T>();

        IEnumerable<T> GetObjects<T>();

        Type GetSetupType();

        bool Has(Type type);

        bool Save(string filename);

        byte[] ToMemory();

        string GetModeString();

        bool DirtyFlag();
    }
}

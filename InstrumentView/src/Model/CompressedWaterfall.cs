/*
 * Stores a waterfall as a lines-by-samples matrix of doubles, together with the source files whose
 * lines it covers and their time spans. ToFile and FromFile persist the whole object with
 * BinaryFormatter. FromFile admits only the listed types through its binder and moves each item
 * path into the loaded file's directory, which is where AllFilesAvailable then looks. CheckVersion
 * compares the stored interface version with the current constant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace InstrumentView.Model
{
    [Serializable()]
    class CompressedWaterfallItem
    {
        public CompressedWaterfallItem(){}

        public int Index;
        public string Path = String.Empty;
        public int FirstCompressedLine;
        public int LastCompressedLine;
        public DateTime StartDateTime;
        public DateTime EndDateTime;
        public int NumberValidLines;
        /// <summary>
        /// Neither constructor sets FirstFullLine or LastFullLine, so both start at 0.
        /// </summary>
        public int FirstFullLine;
        public int LastFullLine;
        public CompressedWaterfallItem(int index, string path)
        {
            Index = index;
            Path = path;
        }

        public CompressedWaterfallItem(int index, string path, int firstCompressedLine, int lastCompressedLine, DateTime start, DateTime end, int numValidLines)
        {
            Index = index;
            Path = path;
            FirstCompressedLine = firstCompressedLine;
            LastCompressedLine = lastCompressedLine;
            StartDateTime = start;
            EndDateTime = end;
            NumberValidLines = numValidLines;
        }
    }

    [Serializable()]
    class CompressedWaterfall
    {
        /// <summary>
        /// Leaves Data null and InterfaceVersion 0, so CheckVersion fails for such an instance.
        /// </summary>
        public CompressedWaterfall(){}

        public CompressedWaterfall(int numLines, int numSamples)
        {
            Data = new double[numLines, numSamples];
            InterfaceVersion = ExpectedInterfaceVersion;
        }

        public double[,] Data;
        public List<CompressedWaterfallItem> FileList = new List<CompressedWaterfallItem>();
        protected string FileLocation = String.Empty;
        public double YMax;
        public double YMin;
        public double ReferenceLevel;
        public double ReferenceRange;
        public int TotalNumberOfLines;
        public bool Error;
        /// <summary>
        /// The static constant is not serialized, while the private InterfaceVersion field is
        /// written into the file. A loaded object therefore passes CheckVersion only when its
        /// stored value equals the constant; for example, a stored 1 against 2 fails.
        /// </summary>
        static int ExpectedInterfaceVersion = 2;
        int InterfaceVersion;

        public bool CheckVersion()
        {
            if (InterfaceVersion != ExpectedInterfaceVersion)
            {
                return false;
            }
            return true;
        }

        public static void GetFileBoundaries(CompressedWaterfall waterfall, int index, out int start, out int end)
        {
            start = 0;
            end = 0;
            // The index must fall within the row count of Data before the list is searched, and
            // the first item with a matching Index wins. Any miss yields start = end = 0, for
            // example index 120 against 100 rows.
            int numLines = waterfall.Data.GetLength(0);
            if (index < 0 || index >= numLines)
            {
                return;
            }

            var fileHeader = waterfall.FileList.Where(x => x.Index == index).FirstOrDefault();
            if (fileHeader == null)
            {
                return;
            }
            start = fileHeader.FirstCompressedLine;
            end = fileHeader.LastCompressedLine;
        }

        public static bool ToFile(string fileName, CompressedWaterfall waterfall)
        {
            if (waterfall.Error)
            {
                return false;
            }

            // FileMode.Create truncates an existing file before serializing, so a failed
            // serialization returns false and leaves the file truncated. Errors opening the file
            // occur outside the try and propagate.
            FileStream fileStream = new FileStream(fileName, FileMode.Create);
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            try
            {
                binaryFormatter.Serialize(fileStream, waterfall);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                fileStream.Close();
            }
            return true;
        }

        public static CompressedWaterfall FromFile(string fileName)
        {
            FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            CompressedWaterfall retVal = null;
            try
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Binder = new CompressedWaterfallBinder();
                retVal = (CompressedWaterfall)binaryFormatter.Deserialize(fileStream);
                // Each item path keeps only its file name and is rebased into the loaded file's
                // directory. For example, loading "archive/w.bin" with item "old/run1.dat" gives
                // "archive/run1.dat".
                retVal.FileLocation = Path.GetDirectoryName(fileName);
                foreach (CompressedWaterfallItem info in retVal.FileList)
                {
                    string tfname = Path.GetFileName(info.Path);
                    string nfname = Path.Combine(retVal.FileLocation, tfname);
                    info.Path = nfname;
                }
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                throw;
            }
            finally
            {
                fileStream.Close();
            }
            return retVal;
        }

        public bool AllFilesAvailable()
        {
            // An empty FileList returns true.
            foreach (CompressedWaterfallItem info in FileList)
            {
                if (!File.Exists(info.Path))
                {
                    return false;
                }
            }
            return true;
        }

        private sealed class CompressedWaterfallBinder : SerializationBinder
        {
            /// <summary>
            /// Only the two waterfall types, an array of items and a List of items are resolved.
            /// The List match uses an ordinal prefix, so any assembly qualification after the item
            /// type name is accepted. Every other name, including null, throws
            /// SerializationException.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(CompressedWaterfall).FullName)
                {
                    return typeof(CompressedWaterfall);
                }
                if (typeName == typeof(CompressedWaterfallItem).FullName)
                {
                    return typeof(CompressedWaterfallItem);
                }
                if (typeName == typeof(CompressedWaterfallItem[]).FullName)
                {
                    return typeof(CompressedWaterfallItem[]);
                }
                if (typeName != null && typeName.StartsWith("System.Collections.Generic.List`1[[" + typeof(CompressedWaterfallItem).FullName + ",", StringComparison.Ordinal))
                {
                    return typeof(List<CompressedWaterfallItem>);
                }
                throw new SerializationException("Unexpected type in waterfall file: " + typeName);
            }
        }
    }
}

/*
 * Builds SCPI command text from a fixed table of templates, sends it as ASCII over an
 * IDataTransport, and parses two reply forms: newline-terminated text and "#"-prefixed binary
 * blocks. Execute is the single write path. A read helper must follow it in reply order, because
 * the transport is one byte stream and each reply must be consumed completely for the next one to
 * line up. The file transfer methods stream block payloads to disk or send a file in one combined
 * write. The two Decode methods turn comma-separated catalog replies into Catalog node lists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace InstrumentView.Model
{
    class SCPI
    {
        /// <summary>
        /// Every value needs an entry in the table below, because Execute looks it up with the
        /// indexer and a missing key throws KeyNotFoundException.
        /// </summary>
        public enum Command
        {
            GetResult,
            GetType,
            GetRawTrace,
            GetDataset,
            EnableRemoteDisplay,
            FileCatalog,
            FileCatalogDirectories,
            FileCD,
            FileCWD,
            FileCopy,
            FileReadData,
            FileWriteData,
            FileDelete,
            FileCreate,
            FileDate,
            FileTime,
            FileFormat,
            FileMove,
            FileLoadSet,
            FileMkDir,
            FileRmDir,
            FileSaveSet,
            FileQueryLock,
            FileLock,
            FileUnlock,
            Screenshot,
            SyncDate,
            SyncTime
        };

        /// <summary>
        /// Composite-format templates whose {0}, {1} and {2} are filled by Execute. Most end with
        /// '\n' as the command terminator, and quoted placeholders such as '{0}' wrap the argument
        /// in single quotes.
        /// </summary>
        static readonly Dictionary<Command, string> CommandDictionaryFSH = new Dictionary<Command, string>()
        {
            { Command.GetResult,                "SYST:ERR:CODE?\n"},
            { Command.GetType,                  "*IDN?\n"},
            { Command.GetRawTrace,              "TRAC:DATA? TRACE1\n"},
            { Command.GetDataset,               "SYST:SET?\n"},
            { Command.EnableRemoteDisplay,      "SYSTem:REMote:DISPlay 6666\n"},
            { Command.FileCatalog,              "MMEMory:CATalog?\n"},
            { Command.FileCatalogDirectories,   "MMEMory:CATalog:DIRectories?\n"},
            { Command.FileCD,                   "MMEMory:CDIRectory '{0}'\n"},
            { Command.FileCWD,                  "MMEMory:CDIRectory?\n"},
            { Command.FileCopy,                 "MMEMory:COPY '{0}','{1}'\n"},
            { Command.FileReadData,             "MMEMory:DATA? '{0}'\n"},
            { Command.FileWriteData,            "MMEMory:DATA '{0}',\n"},
            { Command.FileDelete,               "MMEMory:DELete '{0}'\n"},
            { Command.FileCreate,               "MMEMory:FILE '{0}',"},
            { Command.FileDate,                 "MMEMory:FILE:DATE {0},{1}\n"},
            { Command.FileTime,                 "MMEMory:FILE:TIME {0},{1}\n"},
            { Command.FileFormat,               "MMEMory:INIT\n"},
            { Command.FileLoadSet,              "MMEMory:LOAD:STATe 1,'{0}'\n"},
            { Command.FileMkDir,                "MMEMory:MDIRectory '{0}'\n"},
            { Command.FileMove,                 "MMEMory:MOVE '{0}','{1}'\n"},
            { Command.FileRmDir,                "MMEMory:RDIRectory '{0}'\n"},
            { Command.FileQueryLock,            "SYST:SET:LOCK? '{0}'\n"},
            { Command.FileLock,                 "SYST:SET:LOCK '{0}'\n"},
            { Command.FileUnlock,               "SYST:SET:UNLOCK '{0}'\n"},
            { Command.Screenshot,               "DISP:WIND:FETC?\n"},
            { Command.SyncDate,                 "SYST:DATE {0},{1},{2}\n"},
            { Command.SyncTime,                 "SYST:TIME {0},{1},{2}\n"}
        };

        /// <summary>
        /// Blocks until a whole text line arrives; the returned string keeps its trailing '\n'.
        /// </summary>
        public static string ExecuteAndReadAscii(IDataTransport transport, Command command, params object[] parameters)
        {
            Execute(transport, command, parameters);
            return ReadAsciiResponse(transport);
        }

        /// <summary>
        /// Returns only the block payload, without the header or the terminator.
        /// </summary>
        public static byte[] ExecuteAndReadBinary(IDataTransport transport, Command command, params object[] parameters)
        {
            Execute(transport, command, parameters);
            return ReadBinaryResponse(transport);
        }

        public static void Execute(IDataTransport transport, Command command, params object[] parameters)
        {
            string CommandString;
            // With no parameters the template is sent as is, so placeholders would go out as
            // literal braces. With too few parameters, string.Format throws FormatException.
            if (parameters != null && parameters.Length != 0)
                CommandString = string.Format(CommandDictionaryFSH[command], parameters);
            else
                CommandString = CommandDictionaryFSH[command];

            // ASCII encoding turns each non-ASCII character, for example in a file name, into '?'.
            byte[] CData = System.Text.ASCIIEncoding.ASCII.GetBytes(CommandString);

            transport.Write(CData, CData.Length);
        }

        public static int GetStatus(IDataTransport transport)
        {
            // The reply still ends in '\n', which int.Parse accepts because the default integer
            // style allows trailing white space.
            string err = ExecuteAndReadAscii(transport, Command.GetResult);
            int errInt = int.Parse(err);
            int counter = errInt;
            // A non-zero code triggers one more query, parsed into counter; the value returned is
            // always the first code read.
            if (counter != 0)
            {
                err = ExecuteAndReadAscii(transport, Command.GetResult);
                counter = int.Parse(err);
            }
            return errInt;
        }

        /// <summary>
        /// Reads byte by byte up to and including '\n'; the capacity only presizes the builder and
        /// is not a limit.
        /// </summary>
        private static string ReadAsciiResponse(IDataTransport transport)
        {
            bool End = false;
            StringBuilder ret = new StringBuilder(9000);
            while (!End)
            {
                char c = (char)transport.ReadByte();
                ret.Append(c);
                End = (c == '\n');
            }
            return ret.ToString();
        }

        /// <summary>
        /// Parses a block header: '#', one digit giving how many length digits follow, then those
        /// digits. For "#3512", digits is 3, the loop reads '5', '1' and '2', and it returns 512.
        /// If the first byte is not '#', that byte is consumed and 0 is returned; "#0" also gives
        /// 0.
        /// </summary>
        private static uint ReadBinaryLength(IDataTransport transport)
        {
            byte NOfChars = 0;
            UInt32 ret = 0;

            if (transport.ReadByte() != '#')
                return 0;
            int digits = transport.ReadByte() - '0';
            if (digits < 0 || digits > 9)
                throw new InvalidDataException();
            NOfChars = (byte)digits;
            while (NOfChars > 0)
            {
                NOfChars--;
                int digit = transport.ReadByte() - '0';
                if (digit < 0 || digit > 9)
                    throw new InvalidDataException();
                // Rejects any length where ret*10+digit would pass int.MaxValue, so the (int)
                // casts in the callers never go negative.
                if (ret > ((uint)int.MaxValue - (uint)digit) / 10)
                    throw new InvalidDataException();
                ret *= 10;
                ret += (uint)digit;
            }
            return ret;
        }

        /// <summary>
        /// Moves exactly length bytes in chunks of at most 65536, using the count ReadBytes
        /// reports; a length of 0 reads nothing.
        /// </summary>
        private static void CopyBinaryBlock(IDataTransport transport, Stream target, int length)
        {
            byte[] buffer = new byte[Math.Min(length, 65536)];
            int remaining = length;
            while (remaining > 0)
            {
                int read = transport.ReadBytes(buffer, 0, Math.Min(remaining, buffer.Length));
                target.Write(buffer, 0, read);
                remaining -= read;
            }
        }

        private static byte[] ReadBinaryResponse(IDataTransport transport)
        {
            int Len = (int)ReadBinaryLength(transport);

            using (MemoryStream ms = new MemoryStream())
            {
                CopyBinaryBlock(transport, ms, Len);
                // The terminator has to be read here, or it would become the first byte of the
                // next reply.
                if (transport.ReadByte() != '\n')
                    throw new InvalidDataException();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The header is read before the local file check. When the file exists and overwrite is
        /// false, the payload and its terminator are drained into Stream.Null so the transport
        /// stays aligned, and then FileNotFoundException is thrown.
        /// </summary>
        public static void ReadRemoteFileToLocal(IDataTransport transport, string remoteName, string localName, bool overwrite = false)
        {
            Execute(transport, Command.FileReadData, remoteName);
            int Length = (int)ReadBinaryLength(transport);
            if (File.Exists(localName) && !overwrite)
            {
                CopyBinaryBlock(transport, Stream.Null, Length);
                transport.ReadByte();
                throw new FileNotFoundException();
            }
            using (FileStream fs = new FileStream(localName, FileMode.Create))
            {
                CopyBinaryBlock(transport, fs, Length);
                // The file is closed before the terminator check, so a missing '\n' throws after
                // the payload is already on disk.
                fs.Close();

                if (transport.ReadByte() != '\n')
                    throw new InvalidDataException();
            }
        }

        /// <summary>
        /// Layout: used space, free space, then nine fields per file (name, extension, size, year,
        /// month, day, hour, minute, second). A 20-field reply gives (20-2)/9 = 2 nodes, and the
        /// last two fields are ignored. An empty string yields one empty field, whose parse throws
        /// FormatException.
        /// </summary>
        public static Catalog DecodeFileCatalog(string catalog, string currentFolder)
        {
            const int itemsPerNode = 9;
            Catalog cat = new Catalog();
            cat.NodeList = new List<IFileNode>();
            string[] splitString = catalog.Split(',');
            cat.UsedDiskSpace = UInt32.Parse(splitString[0]);
            cat.FreeDiskSpace = UInt32.Parse(splitString[1]);
            int nodeQuantity = (splitString.Length - 2) / itemsPerNode;
            for (int i = 0; i < nodeQuantity; i++)
            {
                SCPIFileNode node = new SCPIFileNode();
                node.Name = String.Format("{0}.{1}", splitString[i * itemsPerNode + 2], splitString[i * itemsPerNode + 2 + 1]);
                node.Size = UInt32.Parse(splitString[i * itemsPerNode + 2 + 2]);
                node.IsDirectory = false;
                int year = int.Parse(splitString[i * itemsPerNode + 2 + 3]);
                int month = int.Parse(splitString[i * itemsPerNode + 2 + 4]);
                int day = int.Parse(splitString[i * itemsPerNode + 2 + 5]);
                int hour = int.Parse(splitString[i * itemsPerNode + 2 + 6]);
                int minute = int.Parse(splitString[i * itemsPerNode + 2 + 7]);
                int second = int.Parse(splitString[i * itemsPerNode + 2 + 8]);
                // Unlike the directory decoder, an empty currentFolder still produces a leading
                // backslash here.
                node.FullPath = String.Format("{0}\\{1}", currentFolder, node.Name);
                // Invalid date parts throw ArgumentOutOfRangeException. Date and Time use the
                // current culture's short formats.
                DateTime dat = new DateTime(year, month, day, hour, minute, second);
                node.Date = dat.ToShortDateString();
                node.Time = dat.ToShortTimeString();

                cat.NodeList.Add(node);
            }
            return cat;
        }

        /// <summary>
        /// Same layout as the file catalog, but with seven fields per directory (name, then six
        /// date and time parts); size is always 0.
        /// </summary>
        public static Catalog DecodeDirectoryCatalog(string catalog, string currentFolder)
        {
            const int itemsPerNode = 7;
            Catalog cat = new Catalog();
            cat.NodeList = new List<IFileNode>();
            string[] splitString = catalog.Split(',');
            cat.UsedDiskSpace = UInt32.Parse(splitString[0]);
            cat.FreeDiskSpace = UInt32.Parse(splitString[1]);
            if (splitString.Length > 2)
            {
                int nodeQuantity = (splitString.Length - 2) / itemsPerNode;
                for (int i = 0; i < nodeQuantity; i++)
                {
                    SCPIFileNode node = new SCPIFileNode();
                    node.Name = splitString[i * itemsPerNode + 2];
                    node.Size = 0;
                    node.IsDirectory = true;
                    int year = int.Parse(splitString[i * itemsPerNode + 2 + 1]);
                    int month = int.Parse(splitString[i * itemsPerNode + 2 + 2]);
                    int day = int.Parse(splitString[i * itemsPerNode + 2 + 3]);
                    int hour = int.Parse(splitString[i * itemsPerNode + 2 + 4]);
                    int minute = int.Parse(splitString[i * itemsPerNode + 2 + 5]);
                    int second = int.Parse(splitString[i * itemsPerNode + 2 + 6]);
                    // At the root, FullPath is just the name, because the format string only uses
                    // argument {1}.
                    if (currentFolder != "")
                        node.FullPath = String.Format("{0}\\{1}", currentFolder, node.Name);
                    else
                        node.FullPath = String.Format("{1}", currentFolder, node.Name);
                    DateTime dat = new DateTime(year, month, day, hour, minute, second);
                    node.Date = dat.ToShortDateString();
                    node.Time = dat.ToShortTimeString();

                    cat.NodeList.Add(node);
                }
            }
            return cat;
        }

        /// <summary>
        /// Sends the whole file in one write: MMEM:FILE "name",#&lt;digit count&gt;&lt;length&gt;,
        /// then the raw bytes, then '\n'. For a 1234-byte file the header ends in ",#41234". The
        /// whole file is held in memory and read with a single Read call.
        /// </summary>
        public static void SendLocalFileToRemote(IDataTransport transport, string srcPath, string targetName)
        {
            using (FileStream fs = new FileStream(srcPath, FileMode.Open))
            {
                string fLength = string.Format("{0}", fs.Length);
                byte fLengthLength = (byte)fLength.Length;
                string fCreateCommand = string.Format("MMEM:FILE \"{0}\",#{1}{2}", targetName, fLengthLength, fLength);
                // The header's character count equals its byte count because it is encoded as
                // ASCII, so the array holds exactly header + payload + terminator.
                byte[] fCreateCommandArray = new byte[fCreateCommand.Length + fs.Length + 1];
                System.Text.Encoding.ASCII.GetBytes(fCreateCommand).CopyTo(fCreateCommandArray, 0);
                fs.Read(fCreateCommandArray, fCreateCommand.Length, (int)fs.Length);
                fCreateCommandArray[fCreateCommandArray.Length - 1] = 10; // new line character (may be necessary)
                transport.Write(fCreateCommandArray, fCreateCommandArray.Length);
            }
        }
    }
}

// Stands in for the handheld instrument (not on this machine): the SCPI command port. It answers
// the commands the viewer sends (SCPI.cs): identification (*IDN?), the error queue
// (SYST:ERR:CODE?), the MMEM file commands over the folder it serves (catalogs, change and query
// folder, read, write, copy, move, delete, make and remove folder, lock), the clock (SYST:DATE,
// SYST:TIME, which date the files it writes) and the remote display switch (SYST:REM:DISP).
// Paths use '\'; one starting with '\' counts from the served folder, others from the current
// folder. A command it does not know, or one that fails, puts an error code in the queue.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace InstrumentStandIn
{
    public class Instrument : IDisposable
    {
        public const int ScpiPort = 5555;
        public const int DisplayPort = 6666;
        public const string Identification = "Stand-in,FSH4,000000,1.0";

        const int UndefinedHeader = -113, MissingParameter = -109, DataOutOfRange = -222,
                  MassStorageError = -250, FileNameNotFound = -256, FileNameError = -257;

        private readonly TcpListener _scpi;
        /// <summary>
        /// The queue grows without limit here, whereas a SCPI error queue has a fixed size and
        /// reports an overflow as -350.
        /// </summary>
        private readonly Queue<int> _errors = new Queue<int>();
        private readonly object _lock = new object();
        private List<string> _cwd = new List<string>();
        private TimeSpan _clockOffset = TimeSpan.Zero;

        public string Root { get; }
        public Screen Screen { get; }

        public Instrument(string folder, IPAddress address)
        {
            Root = Path.GetFullPath(folder);
            Directory.CreateDirectory(Root);
            Screen = new Screen(address, DisplayPort);
            _scpi = new TcpListener(address, ScpiPort);
            _scpi.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _scpi.Stop();
            Screen.Dispose();
        }

        private DateTime Now => DateTime.Now + _clockOffset;

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = _scpi.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                try
                {
                    byte[] data;
                    string line;
                    // A line holding several commands joined by ';', which SCPI permits, is
                    // treated here as one command, unlike SCPI instruments, which run each in
                    // turn.
                    while ((line = ReadCommand(stream, out data)) != null)
                    {
                        byte[] reply;
                        lock (_lock)
                            reply = Execute(line.Trim(), data);
                        if (reply != null)
                            stream.Write(reply, 0, reply.Length);
                    }
                }
                catch (IOException) { }
            }
        }

        /// <summary>
        /// Reads one command up to '\n'. A definite length block ("#" digit-count length data), as
        /// MMEM:FILE sends after its comma, is returned in data and left out of the text.
        /// </summary>
        private static string ReadCommand(Stream stream, out byte[] data)
        {
            data = null;
            var text = new StringBuilder();
            while (true)
            {
                int b = stream.ReadByte();
                if (b < 0)
                    return null;
                if (b == '\n')
                    return text.ToString();
                if (b == '#' && text.ToString().TrimEnd().EndsWith(","))
                {
                    // A digit count of 0 is the IEEE 488.2 indefinite-length form, ended by the
                    // newline; here it gives an empty block, and the bytes that follow are read as
                    // command text.
                    int digits = stream.ReadByte() - '0';
                    int length = 0;
                    for (int i = 0; i < digits; i++)
                        length = length * 10 + stream.ReadByte() - '0';
                    data = new byte[length];
                    for (int read = 0; read < length; )
                    {
                        int n = stream.Read(data, read, length - read);
                        if (n <= 0)
                            return null;
                        read += n;
                    }
                    continue;
                }
                text.Append((char)b);
            }
        }

        /// <summary>SCPI short form of a header: each node up to its first lower-case letter, and the '?'.</summary>
        private static string ShortForm(string header)
        {
            string query = header.EndsWith("?") ? "?" : string.Empty;
            // Cutting at the first lower-case letter works only for headers whose short part is
            // written in capitals, as in MMEMory. A long form sent all in capitals, such as
            // MMEMORY:CAT?, stays as it is and is undefined here, while SCPI instruments accept
            // either form in any case.
            return string.Join(":", header.TrimEnd('?').Split(':').Select(node => new string(node.TakeWhile(c => !char.IsLower(c)).ToArray()))) + query;
        }

        private static List<string> Arguments(string text)
        {
            var args = new List<string>();
            var current = new StringBuilder();
            char quote = '\0';
            foreach (char c in text)
            {
                if (quote != '\0')
                {
                    if (c == quote) quote = '\0';
                    else current.Append(c);
                }
                else if (c == '\'' || c == '"') quote = c;
                else if (c == ',') { args.Add(current.ToString().Trim()); current.Clear(); }
                else current.Append(c);
            }
            if (current.Length > 0 || args.Count > 0)
                args.Add(current.ToString().Trim());
            return args;
        }

        private byte[] Execute(string line, byte[] data)
        {
            int space = line.IndexOf(' ');
            string header = ShortForm(space < 0 ? line : line.Substring(0, space)).ToUpperInvariant();
            var args = Arguments(space < 0 ? string.Empty : line.Substring(space + 1));
            try
            {
                if (header == "MMEM:DATA?")
                    return Block(File.ReadAllBytes(ExistingFile(args[0])));
                if (header.EndsWith("?"))
                    return Encoding.ASCII.GetBytes(Query(header, args) + "\n");
                Command(header, args, data);
            }
            catch (ArgumentOutOfRangeException) { _errors.Enqueue(MissingParameter); }
            catch (FormatException) { _errors.Enqueue(DataOutOfRange); }
            catch (ScpiError e) { _errors.Enqueue(e.Code); }
            catch (IOException) { _errors.Enqueue(MassStorageError); }
            catch (UnauthorizedAccessException) { _errors.Enqueue(MassStorageError); }
            // A query that fails still answers, with an empty block where data was asked for.
            return header == "MMEM:DATA?" ? Block(new byte[0]) : null;
        }

        /// <summary>A definite length block: '#', the digit count, the length, the data, '\n'.</summary>
        private static byte[] Block(byte[] content)
        {
            string length = content.Length.ToString();
            byte[] head = Encoding.ASCII.GetBytes("#" + length.Length + length);
            return head.Concat(content).Concat(new byte[] { (byte)'\n' }).ToArray();
        }

        private string Query(string header, List<string> args)
        {
            switch (header)
            {
                case "*IDN?":
                    return Identification;
                case "SYST:ERR:CODE?":
                    return (_errors.Count > 0 ? _errors.Dequeue() : 0).ToString();
                case "SYST:DATE?":
                    return Now.ToString("yyyy,MM,dd");
                case "SYST:TIME?":
                    return Now.ToString("HH,mm,ss");
                case "MMEM:CDIR?":
                    return "\"\\" + string.Join("\\", _cwd) + "\"";
                case "MMEM:CAT?":
                    return Catalog(false);
                case "MMEM:CAT:DIR?":
                    return Catalog(true);
                case "SYST:SET:LOCK?":
                    return IsLocked(ExistingFile(args[0])) ? "1" : "0";
            }
            throw new ScpiError(UndefinedHeader);
        }

        private void Command(string header, List<string> args, byte[] data)
        {
            switch (header)
            {
                case "SYST:REM:DISP":
                    Screen.Enabled = true;
                    return;
                case "SYST:DATE":
                    {
                        var now = Now;
                        var date = new DateTime(int.Parse(args[0]), int.Parse(args[1]), int.Parse(args[2]), now.Hour, now.Minute, now.Second);
                        _clockOffset += date - now;
                        return;
                    }
                case "SYST:TIME":
                    {
                        var now = Now;
                        var time = new DateTime(now.Year, now.Month, now.Day, int.Parse(args[0]), int.Parse(args[1]), int.Parse(args[2]));
                        _clockOffset += time - now;
                        return;
                    }
                case "MMEM:CDIR":
                    {
                        var target = Resolve(args[0]);
                        if (!Directory.Exists(Local(target)))
                            throw new ScpiError(FileNameNotFound);
                        _cwd = target;
                        return;
                    }
                case "MMEM:FILE":
                    {
                        if (data == null)
                            throw new ScpiError(MissingParameter);
                        string path = Local(Resolve(args[0]));
                        if (File.Exists(path) && IsLocked(path))
                            throw new ScpiError(MassStorageError);
                        File.WriteAllBytes(path, data);
                        File.SetLastWriteTime(path, Now);
                        return;
                    }
                case "MMEM:COPY":
                    {
                        string target = Local(Resolve(args[1]));
                        if (Directory.Exists(target))
                            target = Path.Combine(target, Path.GetFileName(ExistingFile(args[0])));
                        File.Copy(ExistingFile(args[0]), target, true);
                        File.SetLastWriteTime(target, Now);
                        return;
                    }
                case "MMEM:DEL":
                    {
                        string path = ExistingFile(args[0]);
                        if (IsLocked(path))
                            throw new ScpiError(MassStorageError);
                        File.Delete(path);
                        return;
                    }
                case "MMEM:MOVE":
                    {
                        string source = Local(Resolve(args[0])), target = Local(Resolve(args[1]));
                        if (File.Exists(target) || Directory.Exists(target))
                            throw new ScpiError(FileNameError);
                        if (Directory.Exists(source))
                            Directory.Move(source, target);
                        else if (IsLocked(ExistingFile(args[0])))
                            throw new ScpiError(MassStorageError);
                        else
                            File.Move(source, target);
                        return;
                    }
                case "MMEM:MDIR":
                    {
                        string path = Local(Resolve(args[0]));
                        if (File.Exists(path) || Directory.Exists(path))
                            throw new ScpiError(FileNameError);
                        Directory.CreateDirectory(path);
                        return;
                    }
                case "MMEM:RDIR":
                    {
                        var target = Resolve(args[0]);
                        if (target.Count == 0 || !Directory.Exists(Local(target)))
                            throw new ScpiError(FileNameNotFound);
                        Directory.Delete(Local(target), true);
                        // The current folder moves up out of a folder that is gone.
                        if (_cwd.Count >= target.Count && _cwd.Take(target.Count).SequenceEqual(target, StringComparer.OrdinalIgnoreCase))
                            _cwd = target.Take(target.Count - 1).ToList();
                        return;
                    }
                case "SYST:SET:LOCK":
                case "SYST:SET:UNLOCK":
                    {
                        string path = ExistingFile(args[0]);
                        var attributes = File.GetAttributes(path);
                        File.SetAttributes(path, header == "SYST:SET:LOCK" ? attributes | FileAttributes.ReadOnly : attributes & ~FileAttributes.ReadOnly);
                        return;
                    }
            }
            throw new ScpiError(UndefinedHeader);
        }

        /// <summary>
        /// Used and free space, then per file: name, extension, size, year, month, day, hour,
        /// minute, second; per folder: name and the six date fields.
        /// </summary>
        private string Catalog(bool directories)
        {
            var folder = new DirectoryInfo(Local(_cwd));
            long used = new DirectoryInfo(Root).GetFiles("*", SearchOption.AllDirectories).Sum(f => f.Length);
            long free = new DriveInfo(Root).AvailableFreeSpace;
            var fields = new List<string> { Math.Min(used, uint.MaxValue).ToString(), Math.Min(free, uint.MaxValue).ToString() };
            IEnumerable<FileSystemInfo> entries = directories ? (IEnumerable<FileSystemInfo>)folder.GetDirectories() : folder.GetFiles();
            foreach (var entry in entries.OrderBy(e => e.Name, StringComparer.OrdinalIgnoreCase))
            {
                if (directories)
                    fields.Add(entry.Name);
                else
                {
                    fields.Add(Path.GetFileNameWithoutExtension(entry.Name));
                    fields.Add(entry.Extension.TrimStart('.'));
                    fields.Add(((FileInfo)entry).Length.ToString());
                }
                var t = entry.LastWriteTime;
                fields.AddRange(new[] { t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second }.Select(v => v.ToString()));
            }
            return string.Join(",", fields);
        }

        /// <summary>
        /// The folders of an instrument path, from the served folder down; "." and ".." are
        /// followed, never above the served folder, and trailing dots dropped as the instrument's
        /// file system does.
        /// </summary>
        private List<string> Resolve(string path)
        {
            var result = path.StartsWith("\\") || path.StartsWith("/") ? new List<string>() : new List<string>(_cwd);
            foreach (string part in path.Split('\\', '/'))
            {
                if (part == "..")
                {
                    if (result.Count > 0) result.RemoveAt(result.Count - 1);
                }
                else if (part.TrimEnd('.').Trim().Length > 0)
                    result.Add(part.TrimEnd('.').Trim());
            }
            return result;
        }

        private string Local(List<string> parts)
        {
            return parts.Aggregate(Root, Path.Combine);
        }

        private string ExistingFile(string path)
        {
            string local = Local(Resolve(path));
            if (!File.Exists(local))
                throw new ScpiError(FileNameNotFound);
            return local;
        }

        private static bool IsLocked(string path)
        {
            return (File.GetAttributes(path) & FileAttributes.ReadOnly) != 0;
        }

        private class ScpiError : Exception
        {
            public int Code { get; }
            public ScpiError(int code) { Code = code; }
        }
    }
}

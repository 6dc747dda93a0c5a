/*
 * Runs the viewer's model classes against an InstrumentStandIn Instrument that serves a temporary
 * folder on 127.0.0.3. The tests cover SCPI identification and date checks, the remote file tree
 * with copy, upload, rename, delete and new folders, error results, the remote display's header,
 * frames and keys, and the local file tree. Each test gets fresh served and local folders and a
 * connection opened in the constructor. Dispose closes both connections, disposes the instrument
 * and deletes the folders.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using InstrumentStandIn;
using InstrumentView.Model;
using Xunit;

// The connection to the instrument is one for the whole program, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InstrumentView.Tests
{
    /// <summary>
    /// The viewer's classes, joined as the main window joins them, against the stand-in
    /// instrument on a loopback address of its own.
    /// </summary>
    public class InstrumentTests : IDisposable
    {
        private static readonly IPAddress Address = IPAddress.Parse("127.0.0.3");
        /// <summary>
        /// The five bytes are checked as the remote file's size and as the content of every copy.
        /// </summary>
        private static readonly byte[] Trace = { 1, 2, 3, 200, 10 };
        /// <summary>
        /// A new GUID, formatted "N" as 32 hex digits, gives each test instance its own folder.
        /// </summary>
        private readonly string _served = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        private readonly string _local = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        private readonly Instrument _instrument;
        private readonly InstrumentConnection _connection = InstrumentConnection.Get();

        public InstrumentTests()
        {
            // The served tree is one DATA folder holding one file, which lets the tests pick nodes
            // with Single().
            Directory.CreateDirectory(Path.Combine(_served, "DATA"));
            File.WriteAllBytes(Path.Combine(_served, "DATA", "trace.set"), Trace);
            _instrument = new Instrument(_served, Address);
            // A failed connect here fails every test in the class.
            Assert.True(_connection.Connect(Address));
        }

        public void Dispose()
        {
            // Both connections are closed before the instrument they talk to is disposed.
            _connection.Disconnect();
            RemoteDisplayConnection.Get().Disconnect();
            _instrument.Dispose();
            foreach (var dir in new[] { _served, _local })
            {
                // Lock tests leave files read-only, and Directory.Delete cannot remove read-only
                // files on Windows, so attributes are reset first.
                foreach (var file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                    File.SetAttributes(file, FileAttributes.Normal);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ConnectsOverLanAndReadsTheIdentification()
        {
            var transport = _connection.GetDataTransport();
            Assert.Equal(Instrument.Identification + "\n", SCPI.ExecuteAndReadAscii(transport, SCPI.Command.GetType));
            // 29 February 2024 is a real leap day and gives status 0; 2023 has no such day, so the
            // status is nonzero.
            SCPI.Execute(transport, SCPI.Command.SyncDate, 2024, 2, 29);
            Assert.Equal(0, SCPI.GetStatus(transport));
            SCPI.Execute(transport, SCPI.Command.SyncDate, 2023, 2, 29);
            Assert.NotEqual(0, SCPI.GetStatus(transport));
        }

        [Fact]
        public void RemoteFilesAreListedCopiedRenamedAndDeleted()
        {
            var manager = new RemoteFileManager(_connection);
            // The root node is named "\\", and GetFullTree fills it in through the ref parameter.
            IFileNode root = new RemoteFileNode(manager) { Name = "\\" };
            manager.GetFullTree(ref root);
            var data = (RemoteFileNode)root.ChildrenDirOnly.Single();
            var trace = data.ChildrenFilesOnly.Single();
            // Size is a uint, so the expected length is cast for the object comparison.
            Assert.Equal(new object[] { "DATA", "trace.set", (uint)Trace.Length }, new object[] { data.Name, trace.Name, trace.Size });

            Assert.True(manager.CopyRemoteToLocalFile(trace.Name, data.FullPath, _local));
            Assert.Equal(Trace, File.ReadAllBytes(_local + "\\trace.set"));
            // The test expects a second copy of the same file into the same folder to throw
            // FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => manager.CopyRemoteToLocalFile(trace.Name, data.FullPath, _local));

            // Bytes 0 to 255 cover every byte value, so any altered byte shows in the round trip.
            var upload = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(_local + "\\up.bin", upload);
            Assert.True(manager.CopyLocalToRemoteFile("up.bin", _local, root.FullPath));
            // trace.set sits under DATA, so the uploaded file is the root's only file.
            var uploaded = root.ChildrenFilesOnly.Single();
            Assert.Equal(upload, manager.ReadRemoteFile(uploaded.FullPath));

            // The rename goes through the node's Name setter, and the next listing of the root
            // shows the new name.
            uploaded.Name = "renamed.bin";
            Assert.Equal("renamed.bin", root.ChildrenFilesOnly.Single().Name);
            Assert.True(manager.DeleteFile(uploaded.FullPath));
            Assert.Empty(root.ChildrenFilesOnly);

            data.NewFolder();
            var created = data.ChildrenDirOnly.Single();
            Assert.True(created.IsSelected);
            Assert.True(manager.RemoveFolder(created.FullPath));
            // The folder was removed through the manager, not the node, so the node's cache is
            // dropped before its children are read again.
            data.InvalidateCache();
            Assert.Empty(data.ChildrenDirOnly);
        }

        [Fact]
        public void MissingFilesLockedFilesAndRefusedConnectionsAreReported()
        {
            var manager = new RemoteFileManager(_connection);
            // A missing file reads as an empty array rather than an exception.
            Assert.Empty(manager.ReadRemoteFile("\\DATA\\missing.set"));
            Assert.False(manager.DeleteFile("\\DATA\\missing.set"));
            Assert.False(manager.SetCurrentWorkingFolder("\\nowhere"));

            // SetLockStatus takes a name relative to the working folder, so the folder is set
            // first; GetLockStatus and DeleteFile take full paths.
            Assert.True(manager.SetCurrentWorkingFolder("\\DATA"));
            Assert.True(manager.SetLockStatus("trace.set", true));
            Assert.True(manager.GetLockStatus("\\DATA\\trace.set"));
            // A locked file refuses deletion but can still be read whole.
            Assert.False(manager.DeleteFile("\\DATA\\trace.set"));
            Assert.Equal(Trace, manager.ReadRemoteFile("\\DATA\\trace.set"));

            _connection.Disconnect();
            Assert.False(_connection.Connect(IPAddress.Parse("127.0.0.4")));
            Assert.Null(_connection.GetDataTransport());
        }

        [Fact]
        public void RemoteDisplayHeaderFramesAndKeysAreDecoded()
        {
            // The remote display is switched on through the data connection before the display
            // connection opens.
            _connection.EnableRemoteDisplay();
            var display = RemoteDisplayConnection.Get();
            Assert.True(display.Connect(Address));

            var header = new BitmapHeader();
            // The header comes first on the stream, and its width, height and depth size every
            // BitmapData read after it.
            header.ReadFrom(display.Stream);
            Assert.True(header.IsDataValid());
            Assert.Equal(new uint[] { Screen.Width, Screen.Height, Screen.Depth }, new[] { header.Width, header.Height, header.ScreenDepth });

            // A full screen, then a row update on top of it.
            var full = new BitmapData(header);
            // With no previous frame a whole screen is read; with one, as below, row updates are
            // applied on top of it.
            full.ReadFrom(display.Stream, null);
            Assert.Equal(Bytes(Screen.Render(0, 0)), Bytes(full));
            var rows = new BitmapData(header);
            rows.ReadFrom(display.Stream, full);
            Assert.Equal(Bytes(Screen.Render(1, 0)), Bytes(rows));

            // A pressed key is expected to appear in the first two bytes of a later frame. The
            // loop reads up to ten frames, each on top of the last, until those bytes hold 0x1234.
            display.TransmitKey(0x1234);
            var frame = new BitmapData(header);
            for (int i = 0; i < 10 && BitConverter.ToUInt16(Bytes(rows), 0) != 0x1234; i++)
            {
                frame.ReadFrom(display.Stream, rows);
                // The two buffers swap, so rows always holds the newest frame and the older one
                // becomes the next read target.
                var swap = rows;
                rows = frame;
                frame = swap;
            }
            Assert.Equal(0x1234, BitConverter.ToUInt16(Bytes(rows), 0));
        }

        [Fact]
        public void LocalFileTreeListsDrivesFoldersAndFiles()
        {
            // A LocalFileNode with no path is the root, and its children are the machine's drives.
            IFileNode root = new LocalFileNode();
            LocalFileManager.GetFullTree(ref root);
            Assert.NotEmpty(root.ChildrenDirOnly);

            Directory.CreateDirectory(Path.Combine(_local, "sets"));
            File.WriteAllBytes(Path.Combine(_local, "a.set"), Trace);
            // IsDirectory must be set for the node to list children.
            var folder = new LocalFileNode(_local) { IsDirectory = true };
            Assert.Equal("sets", folder.ChildrenDirOnly.Single().Name);
            var file = folder.ChildrenFilesOnly.Single();
            Assert.Equal(new object[] { "a.set", (uint)Trace.Length, false }, new object[] { file.Name, file.Size, file.Locked });
            // Locking a local file sets its read-only attribute, which Dispose clears again.
            file.Locked = true;
            Assert.True(new FileInfo(file.FullPath).IsReadOnly);
        }

        private static byte[] Bytes(ushort[] pixels)
        {
            // Each 16-bit pixel becomes two bytes in BitConverter's byte order, matching what
            // WriteTo writes.
            return pixels.SelectMany(BitConverter.GetBytes).ToArray();
        }

        private static byte[] Bytes(BitmapData data)
        {
            using (var stream = new MemoryStream())
            {
                data.WriteTo(stream);
                return stream.ToArray();
            }
        }
    }
}

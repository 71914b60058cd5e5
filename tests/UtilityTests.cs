/*
 * Unit tests for the game's shared helpers: server-time conversion, week grouping, gzip and zip
 * archives, protobuf serialization, text file I/O and a blocking queue. Each test builds its own
 * input, calls the helper, and checks the result against fixed expectations. File-based tests work
 * in fresh temporary folders from NewFolder, so tests share no state and can run in any order.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using PlayerProto;
using ResponseMsgProto;
using Xunit;

public class UtilityTests
{
    /// <summary>
    /// Gives each caller a new, empty directory under the system temp path; the GUID in "N" format
    /// keeps names unique across tests and runs.
    /// </summary>
    static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    [Fact]
    public void ServerTimeIsEpochMillisecondsAtUtcPlusEight()
    {
        // Server time zero maps to 08:00 on the epoch day, so the conversion adds eight hours to
        // UTC epoch milliseconds.
        Assert.Equal(new DateTime(1970, 1, 1, 8, 0, 0), DateUtil.ConvertServerTimeToDateTime(0));
        Assert.Equal(new DateTime(2026, 12, 13, 8, 0, 1), DateUtil.ConvertServerTimeToDateTime(1797120001000L));
    }

    [Fact]
    public void WeeksStartOnSunday()
    {
        DateTime wednesday = new DateTime(2026, 12, 16);
        // The day three days before the Wednesday counts as the same week but the day before it
        // does not, which puts the boundary between Saturday and Sunday.
        Assert.True(DateUtil.isSameWeek(new DateTime(2026, 12, 13), wednesday));
        Assert.False(DateUtil.isSameWeek(new DateTime(2026, 12, 12), wednesday));
        Assert.False(DateUtil.isSameWeek(new DateTime(2026, 12, 9), wednesday));
        Assert.True(DateUtil.isSameWeek(new DateTime(2026, 12, 18), wednesday));
        // Hours are ignored: an early-Sunday time and a Monday-evening time fall in one week.
        Assert.True(DateUtil.isSameWeek(new DateTime(2026, 12, 13, 8, 0, 0), new DateTime(2026, 12, 14, 20, 0, 0)));
    }

    [Fact]
    public void GzipRoundTrip()
    {
        // Repeated text compresses well, so the size check below is expected to pass.
        byte[] data = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("ball chain ", 300)));
        byte[] packed = ZipUtil.Compress(data);
        Assert.True(packed.Length < data.Length);
        // A gzip stream starts with the bytes 0x1f 0x8b, so this checks that the output is gzip
        // rather than raw deflate.
        Assert.Equal(new byte[] { 0x1f, 0x8b }, packed.Take(2).ToArray());
        Assert.Equal(data, ZipUtil.Decompress(packed));
    }

    [Fact]
    public void ZipAFolderAndUnzipIt()
    {
        string src = NewFolder(), dst = NewFolder(), zip = Path.Combine(NewFolder(), "configs.zip");
        File.WriteAllText(Path.Combine(src, "1.txt"), "stage one");
        // A 300000-byte file checks that larger binary content comes back at its full length.
        File.WriteAllBytes(Path.Combine(src, "2.bin"), new byte[300000]);
        Directory.CreateDirectory(Path.Combine(src, "sub"));
        File.WriteAllText(Path.Combine(src, "sub", "1.txt"), "sub one");
        ZipUtil.ZipFile(src, zip, 6);
        ZipUtil.UnZipFile(zip, dst);
        Assert.Equal("stage one", File.ReadAllText(Path.Combine(dst, "1.txt")));
        Assert.Equal("sub one", File.ReadAllText(Path.Combine(dst, "sub", "1.txt")));
        Assert.Equal(300000, new FileInfo(Path.Combine(dst, "2.bin")).Length);
    }

    [Fact]
    public void UnzipSkipsEntriesOutsideTheFolderAndMissingArchives()
    {
        // A hand-built archive lets the test include an entry name that climbs out of the target
        // folder.
        string dir = NewFolder(), zip = Path.Combine(dir, "evil.zip"), dst = Path.Combine(dir, "out");
        Directory.CreateDirectory(dst);
        using (ZipOutputStream s = new ZipOutputStream(File.Create(zip)))
        {
            foreach (string name in new[] { "../escaped.txt", "sub/kept.txt" })
            {
                s.PutNextEntry(new ZipEntry(name));
                byte[] b = Encoding.UTF8.GetBytes(name);
                s.Write(b, 0, b.Length);
            }
        }
        ZipUtil.UnZipFile(zip, dst);
        Assert.False(File.Exists(Path.Combine(dir, "escaped.txt")));
        Assert.Equal("sub/kept.txt", File.ReadAllText(Path.Combine(dst, "sub", "kept.txt")));
        // A missing archive must not throw; the test passes as long as the call returns.
        ZipUtil.UnZipFile(Path.Combine(dir, "none.zip"), dst);
    }

    [Fact]
    public void ProtobufMessagesRoundTrip()
    {
        PlayerMsg player = new PlayerMsg { player_id = "p1", name = "Ann", sex = 1, level = 7 };
        PlayerMsg back = ProtobufUtility.DeserializeProtobuf<PlayerMsg>(ProtobufUtility.SerializeProtoBuf(player));
        Assert.Equal("p1", back.player_id);
        Assert.Equal("Ann", back.name);
        Assert.Equal(7, back.level);
        // An empty payload yields level 1, so an unset field takes that default value instead of
        // zero.
        Assert.Equal(1, ProtobufUtility.DeserializeProtobuf<PlayerMsg>(new byte[0]).level);

        ResponseAddItemCmd cmd = new ResponseAddItemCmd();
        cmd.item_ids.AddRange(new[] { 4, 33 });
        // The negative amount checks that repeated signed values keep both their sign and their
        // order.
        cmd.amounts.AddRange(new[] { 10, -2 });
        ResponseAddItemCmd cmdBack = ProtobufUtility.DeserializeProtobuf<ResponseAddItemCmd>(ProtobufUtility.SerializeProtoBuf(cmd));
        Assert.Equal(new[] { 4, 33 }, cmdBack.item_ids);
        Assert.Equal(new[] { 10, -2 }, cmdBack.amounts);
    }

    [Fact]
    public void TextFilesReadBackAsWritten()
    {
        string file = Path.Combine(NewFolder(), "a.txt");
        FileTool.WriteTXTFile(file, "a\nb\n\nc");
        Assert.Equal("a\nb\n\nc", FileTool.ReadTXTFile(file));
        // Writing a second time must replace the earlier content, not append to it.
        FileTool.WriteTXTFile(file, "new");
        Assert.Equal("new", FileTool.ReadTXTFile(file));
        Assert.Null(FileTool.ReadTXTFile(file + ".missing"));
    }

    [Fact]
    public void BlockingQueueHandsOnInOrderAndWaits()
    {
        BlockingQueue<string> queue = new BlockingQueue<string>();
        queue.Enqueue("a");
        queue.Enqueue("b");
        Assert.Equal("a", queue.Dequeue());
        Assert.Equal("b", queue.DequeueBlock(100));
        // On an empty queue the timed wait returns null instead of blocking forever.
        Assert.Null(queue.DequeueBlock(50));
        new Thread(() => { Thread.Sleep(100); queue.Enqueue("late"); }).Start();
        // The untimed call has to wait the roughly 100 ms until the other thread enqueues.
        Assert.Equal("late", queue.DequeueBlock());
    }
}

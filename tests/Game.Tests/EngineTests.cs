/*
 * Checks pieces of the engine layer that have no game server behind them. It covers ZipThread
 * unpacking into one folder, the rooting check going to the device, two instances of one prefab
 * keeping their own child references, and the ConsolePlayer command loop reading scripted standard
 * input.
 */
using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Selberix;
using UnityEngine;
using Xunit;

public class EngineTests
{
    [Fact]
    public void ZipThreadUnzipsSubFoldersIntoOneFlatFolder()
    {
        MemoryStream ms = new MemoryStream();
        ZipOutputStream zos = new ZipOutputStream(ms);
        // Leaves the MemoryStream open after the zip stream is disposed, so ZipThread can read it.
        zos.IsStreamOwner = false;
        foreach (string[] entry in new[] { new[] { "a/one.txt", "first" }, new[] { "b/c/two.txt", "second" } })
        {
            zos.PutNextEntry(new ZipEntry(entry[0]));
            byte[] data = Encoding.UTF8.GetBytes(entry[1]);
            zos.Write(data, 0, data.Length);
        }
        zos.Finish();
        zos.Dispose();
        string dir = Path.Combine(Path.GetTempPath(), "unzip-" + Guid.NewGuid());

        // The entries sit in a/ and b/c/. Unzipping must drop those folders and write both files
        // straight into dir.
        ZipThread zip = new ZipThread(ms, dir);
        zip.unZip();

        string[] files = Array.ConvertAll(Directory.GetFiles(dir), Path.GetFileName);
        Array.Sort(files);
        Assert.Equal(new[] { "one.txt", "two.txt" }, files);
        Assert.Equal("second", File.ReadAllText(Path.Combine(dir, "two.txt")));
        Assert.Equal(1f, zip.Progress);
        // Disposing a second time must not throw.
        zip.Dispose();
        zip.Dispose();
        Directory.Delete(dir, true);
    }

    [Fact]
    public void RootingCheckAsksTheDeviceAndGetsFalse()
    {
        Player.Reset();
        StringWriter log = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(log);
        try
        {
            Assert.False(PLSecurity.isRootingStatus());
        }
        finally
        {
            Console.SetOut(old);
        }
        // The device call can only be seen through the console log, which records the Java class
        // and method that were called.
        Assert.Contains("com.selberix.security.SecurityRootingCheck.RootingCheck()", log.ToString());
    }

    [Fact]
    public void AViewLoadedTwiceGivesTwoCopiesWiredToTheirOwnChildren()
    {
        Player.Reset();
        GameObject prefab = (GameObject)Resources.Load("Prefabs/UI/Popup/Popup_EquipToolTip");
        Popup_EquipToolTip a = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<Popup_EquipToolTip>();
        Popup_EquipToolTip b = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<Popup_EquipToolTip>();

        Assert.Equal(4, a.OptionNameLabels.Length);
        Assert.Equal("OptionValueLabels3", b.OptionValueLabels[3].gameObject.name);
        Assert.Same(a.transform, a.OptionNameLabels[0].transform.parent);
        Assert.Same(b.transform, b.TargetEquipNameLabel.transform.parent);
        // Each copy has its own grid, and its labels are parented to its own root rather than to
        // the other copy's.
        Assert.NotSame(a.TargetGrid, b.TargetGrid);
        Assert.Equal(320, a.GetComponent<UISprite>().width);
    }

    [Fact]
    public void ExampleStartsPrintsTheTreeReachesTheNthOfANameAndQuits()
    {
        Player.Reset();
        GameObject root = new GameObject("Root");
        foreach (string name in new[] { "first", "second" })
        {
            GameObject cell = new GameObject("Cell");
            cell.transform.parent = root.transform;
            cell.AddComponent<UILabel>().text = name;
        }
        StringWriter output = new StringWriter();
        TextWriter oldOut = Console.Out;
        TextReader oldIn = Console.In;
        Console.SetOut(output);
        // "Root/Cell#2" picks the second child named Cell, counting from one. The tree after quit
        // must not run, so exactly two "> tree" prompts appear.
        Console.SetIn(new StringReader("tree\ntree Root/Cell#2\nquit\ntree\n"));
        try
        {
            ConsolePlayer.Main(new string[0]);
        }
        finally
        {
            Console.SetOut(oldOut);
            Console.SetIn(oldIn);
        }
        string text = output.ToString();
        // The expected output has GameStart written right after the first tree listing.
        Assert.Contains("> tree\nRoot\n  Cell \"first\"\n  Cell \"second\"\nGameStart\n", text.Replace("\r", ""));
        Assert.Contains("> tree Root/Cell#2\nCell \"second\"\n", text.Replace("\r", ""));
        Assert.Equal(2, text.Split("> tree").Length - 1);
    }
}

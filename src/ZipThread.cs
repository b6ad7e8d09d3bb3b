/*
 * Extracts every file entry of a zip held in a MemoryStream into one directory, keeping only file
 * names. Progress is the compressed read position over the stream length, taken from fields that
 * unZip updates per entry, and it reports 1 once isEnd is set. unZip sets isEnd after the last
 * entry. Dispose closes both streams.
 */
using UnityEngine;

using System;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;



class ZipThread : IDisposable
{
    private MemoryStream _ms;
    private ZipInputStream _zis;
    private string _unzipDir;

    public bool isEnd { get; set; }

    public float Progress
    {
        get
        {
            if (isEnd)
                return 1;

            // Before the first entry both values are 0, so 0 / 0 gives NaN.
            return ((float)this.ZisPosition / (float)this.MsLength);
        }
    }

    public ZipThread(MemoryStream ms, string unzipDir)
    {
        this.isEnd = false;
        this._ms = ms;
        // Rewinds so that reading starts at the zip header even if the stream was just written.
        this._ms.Seek(0, SeekOrigin.Begin);
        this._zis = new ZipInputStream(ms);
        this._unzipDir = unzipDir;
    }

    #region IDisposable Members

    public void Dispose()
    {
        this.Dispose(true);

        GC.SuppressFinalize(this);
    }

    protected bool disposed = false;
    protected virtual void Dispose(bool disposing)
    {
        if (disposed)
            return;

        // Only the Dispose() path closes the streams; the finalizer path touches no managed
        // objects.
        if (disposing)
        {
            _zis.Close();
            _zis.Dispose();
            _zis = null;
            _ms.Close();
            _ms.Dispose();
            _ms = null;
        }

        disposed = true;
    }

    ~ZipThread()
    {
        this.Dispose(false);
    }

    #endregion

    private long ZisPosition = 0;
    private long MsLength = 0;
    public void unZip()
    {
        ZipEntry theEntry;
        // A 1 MiB buffer reused for every entry.
        byte[] data = new byte[1048576];

        while ((theEntry = _zis.GetNextEntry()) != null)
        {
            // Updated once per entry, so progress moves in steps and does not advance during a
            // large file.
            ZisPosition = _zis.Position;
            MsLength = _ms.Length;

            if (!theEntry.IsDirectory)
            {
                // Folder parts are dropped, so entries with the same name in different folders
                // overwrite each other.
                string name = Path.GetFileName(theEntry.Name);

                if (!Directory.Exists(_unzipDir))
                {
                    System.IO.Directory.CreateDirectory(_unzipDir);
                }
                string filePath = Path.Combine(_unzipDir, name);
                // FileMode.Create truncates any existing file.
                FileStream writer = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Write);
                using (writer)
                {
                    int size = 0;
                    // Read returns 0 at the end of the current entry, not at the end of the
                    // archive.
                    while ((size = _zis.Read(data, 0, data.Length)) > 0)
                    {
                        writer.Write(data, 0, size);
                    }
                    writer.Close();
                }
            }
        }
        this.isEnd = true;
    }
}

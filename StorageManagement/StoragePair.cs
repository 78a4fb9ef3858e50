/*
 * Records camera frames into one pair of files per minute and plays them back by time. Store
 * appends each frame's bytes to a DATA file. It appends a length-prefixed info record to the
 * matching INDEX file, and both files are chosen from the current UTC minute under the camera's
 * folder. Frame offsets are never stored, so readers rebuild them by summing lengths. Next and
 * Previous step one record at a time through the open pair; when a minute runs out they close it,
 * move m_dtPlaybackTime into the adjacent minute and call Search, which lists the folders to open
 * the nearest minute with data. GetImage and SaveAs read the frame those steps leave current,
 * DeletePast and DeleteAll remove everything before a point by walking the folder tree backward,
 * and Store and DeletePast serialize on a per-camera entry of the shared m_apPairLock array.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;

namespace TALVATO.VASW50.NetworkRecorder.StorageManagement
{
    public partial class StoragePair : IDisposable
    {
        /// <summary>
        /// Resolves to a day folder, an hour folder and an extensionless minute file, so each UTC
        /// minute gets one INDEX file and one DATA file; at 10:05 the path ends in
        /// "&lt;day&gt;\10\05".
        /// </summary>
        private const string TimeFolderNameFormat = @"{0:yyyyMMdd}\{0:HH}\{0:mm}";

        /// <summary>
        /// One-based: the constructors add 1 to the caller's id, so camera 0 uses folder CAM001 and
        /// lock slot m_apPairLock[0].
        /// </summary>
        private int m_nCameraID;

        // Index file name and path
        private string m_strIndexPath;
        /// <summary>
        /// Index of the minute now open, null between minutes; each record is an Int32 frame length
        /// followed by the CameraImageInfo.
        /// </summary>
        private BinaryReader m_brIndexReader = null;

        // Data file name and path
        private string m_strDataPath;
        /// <summary>
        /// Data of the minute now open; null means no minute is open, which makes Next and Previous
        /// search again and makes GetImage and SaveAs give up.
        /// </summary>
        private FileStream m_fsDataStream = null;

        // Serching time limit
        private static readonly DateTime LowerSearchDate = new DateTime(2001, 1, 1);

        /// <summary>
        /// Time of the current record; a fresh forward scan skips records before it and a fresh
        /// backward scan skips records after it. The live constructor leaves it at LowerSearchDate,
        /// so a first Next starts at the oldest stored minute.
        /// </summary>
        private DateTime m_dtPlaybackTime = LowerSearchDate;

        // Info
        private CameraImageInfo m_pInfo;
        /// <summary>
        /// Byte length of the current frame; it is 0 right after a minute is opened, so the first
        /// forward step adds nothing to the offset.
        /// </summary>
        private int m_nImageLength;
        /// <summary>
        /// Offset of the current frame in the DATA file, equal to the sum of the lengths of the
        /// records before it in the same minute.
        /// </summary>
        private long m_nImagePosition;

        /// <summary>
        /// Also tells where the index reader stands: true after Next leaves it just past the
        /// current record, false after Previous leaves it at that record's start.
        /// </summary>
        private bool m_bSearchForFuture;		// true...前方向に検索

        // Constructor: for live
        public StoragePair(int cameraid)
        {
            // E.g. cameraid 2 gives folder CAM003 under both INDEX and DATA.
            m_nCameraID = cameraid + 1;

            m_strIndexPath = Path.Combine(VideoStorage.StorageFolder, "INDEX");
            m_strIndexPath = Path.Combine(m_strIndexPath, string.Format("CAM{0:D3}", m_nCameraID));

            // The DATA tree mirrors the INDEX tree, so one formatted time names both files of a
            // pair.
            m_strDataPath = Path.Combine(VideoStorage.StorageFolder, "DATA");
            m_strDataPath = Path.Combine(m_strDataPath, string.Format("CAM{0:D3}", m_nCameraID));
        }
        // Constructor: for playback
        public StoragePair(int cameraid, DateTime startutc)
        {
            m_nCameraID = cameraid + 1;

            // The first Next skips records earlier than this and the first Previous skips later
            // ones.
            m_dtPlaybackTime = startutc;

            m_strIndexPath = Path.Combine(VideoStorage.StorageFolder, "INDEX");
            m_strIndexPath = Path.Combine(m_strIndexPath, string.Format("CAM{0:D3}", m_nCameraID));

            m_strDataPath = Path.Combine(VideoStorage.StorageFolder, "DATA");
            m_strDataPath = Path.Combine(m_strDataPath, string.Format("CAM{0:D3}", m_nCameraID));
        }

        // Dispose
        public void Dispose()
        {
            // Both handles are set to null, so a second Dispose finds nothing to close.
            if (m_brIndexReader != null)
            {
                m_brIndexReader.Close();
                m_brIndexReader = null;
            }
            if (m_fsDataStream != null)
            {
                m_fsDataStream.Close();
                m_fsDataStream = null;
            }
            GC.SuppressFinalize(this);
        }

        // 次の時刻画像を取得
        public CameraImageInfo Next()
        {
            bool loopcontinue = true;
        	// Only when no minute is open on entry does the scan skip records older than
        	// m_dtPlaybackTime; with a minute already open, exactly one record is read per step.
        	// nostop keeps its entry value even after the catch reopens another minute.
        	bool nostop = (m_fsDataStream == null);

            do
            {
                Thread.Sleep(0);

                // Search opens the first minute at or after m_dtPlaybackTime that has data; false
                // means nothing newer exists.
                if (m_fsDataStream == null)
                {
                    m_bSearchForFuture = true;
                    loopcontinue = Search(m_bSearchForFuture);	// 未来方向へ検索
                    if (!loopcontinue)
                    {
                        return null;
                    }
                }
                else
                {
                    try
                    {
                        do
                        {
                            Thread.Sleep(0);

                            // Moving forward past the frame already returned adds its length to
                            // reach the next frame's data; after OpenMinute the length is 0, so
                            // the first frame starts at offset 0.
                            if (m_bSearchForFuture)
                            {
                                m_nImagePosition += m_nImageLength;
                            }

                            // ReadInt32 at the end of the index throws EndOfStreamException, which
                            // the catch below treats as the end of this minute.
                            m_nImageLength = m_brIndexReader.ReadInt32();
                            m_pInfo = CameraImageInfo.ReadFrom(m_brIndexReader);
                        }
                        while (m_pInfo.RecordTimeUtc < m_dtPlaybackTime && nostop != false);

                        m_dtPlaybackTime = m_pInfo.RecordTimeUtc;

                        // After a Previous, the reader stood at the start of the current record,
                        // so this pass re-read the frame already returned without moving the data
                        // offset. The recursive call, with the stream open, then reads only the
                        // real next record.
                        if (!m_bSearchForFuture)
                        {
                            m_bSearchForFuture = true;
                            return this.Next();
                        }

                        // 画像を返す
                        m_bSearchForFuture = true;
                        return m_pInfo;
                        
                    }
                    catch (Exception)
                    {
                        // Any failure ends this minute: both files are closed and the time moves
                        // to the start of the next minute. E.g. 10:59:30 becomes 11:00:00, and
                        // 23:59 becomes 00:00 of the next day because TimeSpan carries the 60
                        // minutes over.
                        m_brIndexReader.Close();
                        m_brIndexReader = null;
                        m_fsDataStream.Close();
                        m_fsDataStream = null;
                        {
                            DateTime dtY = m_dtPlaybackTime;
                            m_dtPlaybackTime = dtY.Date + new TimeSpan(0, dtY.Hour, dtY.Minute + 1, 0, 0);
                        }
					   // With the stream now null, the next pass searches forward from that
					   // minute.
					   continue;
				   }
				}
            } while (loopcontinue);

            return null;
        }

        // 前の時刻画像を取得
        public CameraImageInfo Previous()
        {
            bool loopcontinue = true;
        	// Same rule as in Next: records newer than m_dtPlaybackTime are skipped only when no
        	// minute was open on entry.
        	bool nostop = (m_fsDataStream == null);

            do
            {
                Thread.Sleep(0);

                // Search opens the last minute at or before m_dtPlaybackTime, with the reader at
                // the end of its complete records and the data offset at the end of their frames.
                if (m_fsDataStream == null)
                {
                    m_bSearchForFuture = false;
                    loopcontinue = Search(m_bSearchForFuture);	// 過去方向へ検索
                    if (!loopcontinue)
                    {
                        return null;
                    }
                }
                else
                {
                    try
                    {
                        for (; ; )
                        {
                            Thread.Sleep(0);

                            // Steps back over one record taken as 32 bytes, the Int32 length plus
                            // the CameraImageInfo. At offset 0 the negative Position throws
                            // ArgumentOutOfRangeException, which ends this minute.
                            m_brIndexReader.BaseStream.Position -= 32;
                            m_nImageLength = m_brIndexReader.ReadInt32();
                            m_pInfo = CameraImageInfo.ReadFrom(m_brIndexReader);

                            // The data offset moves back only when the last step was backward;
                            // after a Next, the offset already marks the start of the record just
                            // re-read.
                            if (!m_bSearchForFuture)
                            {
                                m_nImagePosition -= m_nImageLength;
                            }

                            // Leaves the reader at the start of the record just read, the position
                            // a later Next or DeletePast expects after a Previous.
                            m_brIndexReader.BaseStream.Position -= 32;

                            // During the first scan of a freshly opened minute, records newer than
                            // m_dtPlaybackTime are passed over.
                            if (!(m_pInfo.RecordTimeUtc <= m_dtPlaybackTime) && nostop != false)
                            {
                                continue;
                            }

                            m_dtPlaybackTime = m_pInfo.RecordTimeUtc;

                            if (!m_bSearchForFuture)
                            {
                                break;
                            }

                            // After a Next, the first pass only re-reads the current frame;
                            // clearing the flag makes the second pass step to the frame before it.
                            // E.g. Next returned B at offset 100 after A of length 100: pass one
                            // reads B and keeps 100, pass two reads A and gives offset 0.
                            m_bSearchForFuture = false;
                        }
                        // 次フレーム取得中は過去から取得しないようにする
                        m_bSearchForFuture = false;

                        // 画像を返す
                        return m_pInfo;
                    }
                    catch (EndOfStreamException)
                    {
                        // End of this minute going backward: the files are closed and the time is
                        // set to the last millisecond of the previous minute. E.g. 10:00:20
                        // becomes 09:59:59.999, and 00:00 becomes 23:59:59.999 of the previous
                        // day.
                        m_brIndexReader.Close();
                        m_brIndexReader = null;
                        m_fsDataStream.Close();
                        m_fsDataStream = null;
                        {
                            DateTime dtY = m_dtPlaybackTime;
                            m_dtPlaybackTime = dtY.Date + new TimeSpan(0, dtY.Hour, dtY.Minute - 1, 59, 999);
                        }
                        continue;
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        // Same handling for the negative Position raised when stepping back from
                        // the start of the index.
                        m_brIndexReader.Close();
                        m_brIndexReader = null;
                        m_fsDataStream.Close();
                        m_fsDataStream = null;
                        {
                            DateTime dtY = m_dtPlaybackTime;
                            m_dtPlaybackTime = dtY.Date + new TimeSpan(0, dtY.Hour, dtY.Minute - 1, 59, 999);
                        }
                        continue;
                    }
                }
            } while (loopcontinue);

            return null;
        }

        public CameraImage GetImage()
        {
            // Nothing is returned until Next or Previous has reached a frame in an open minute.
            if (m_nImageLength == 0)
            {
                return null;
            }
            else if (m_fsDataStream == null)
            {
                return null;
            }

            byte[] image = null;
            try
            {
                image = new byte[m_nImageLength];
                // Reads the frame at the offset Next or Previous derived from the summed lengths.
                m_fsDataStream.Position = m_nImagePosition;
                m_fsDataStream.Read(image, 0, m_nImageLength);
            }
            catch (System.ArgumentException)
            {
                // An ArgumentException from the stream gives null instead of a frame.
                return null;
            }
            catch (OutOfMemoryException)
            {
                return null;
            }

            // The bytes go to the audio slot when the record is flagged as audio and to the image
            // slot otherwise, matching how Store chose ByteAudio or ByteImage.
            return new CameraImage(m_nCameraID, m_pInfo, m_pInfo.isAudio ? null : image, m_pInfo.isAudio ? image : null);
        }

        /// <summary>
        /// One lock object per camera, indexed by m_nCameraID - 1 and shared by every StoragePair
        /// of that camera. Store and DeletePast lock their entry, so the array must hold an object
        /// for each camera before either runs.
        /// </summary>
        internal static object[] m_apPairLock;

        public void Store(CameraImage cameraimage)
        {
            lock (m_apPairLock[m_nCameraID-1])
            {
                // One UtcNow value both picks the minute file and is passed to WriteTo.
                DateTime dtNow = DateTime.UtcNow;

                string formatted = string.Format(TimeFolderNameFormat, dtNow);
                string datafile = Path.Combine(m_strDataPath, formatted);
                string indexfile = Path.Combine(m_strIndexPath, formatted);

                // Creates the day and hour folders the first time a minute is written.
                Directory.CreateDirectory(Path.GetDirectoryName(datafile));
                Directory.CreateDirectory(Path.GetDirectoryName(indexfile));

                // Append mode adds to the minute file or creates it; FileShare.Read is compatible
                // with readers that open with FileShare.ReadWrite, so both can have the file open
                // at once.
                using (FileStream fsData = File.Open(datafile, FileMode.Append, FileAccess.Write, FileShare.Read))
                {
                    using (FileStream fsIndex = File.Open(indexfile, FileMode.Append, FileAccess.Write, FileShare.Read))
                    {
                        byte[] bImage = cameraimage.CameraImageInfo.isAudio ? cameraimage.ByteAudio : cameraimage.ByteImage;
                        fsData.Write(bImage, 0, bImage.Length);

                        // Each index record starts with the payload length, which readers add up
                        // to find each frame's offset in the DATA file.
                        byte[] bLength = BitConverter.GetBytes(bImage.Length);
                        fsIndex.Write(bLength, 0, bLength.Length);
                        cameraimage.CameraImageInfo.WriteTo(fsIndex, dtNow);
                    }
                }
            } // End of lock
        }

        /// <summary>
        /// Stamps the saved frame with its own record time; DateTime.MinValue tells the overload to
        /// keep m_pInfo.RecordTimeUtc.
        /// </summary>
        public bool SaveAs(string filename)
        {
            return SaveAs(filename, DateTime.MinValue);
        }

        /// <summary>
        /// Returns false when no frame is current or no minute is open. Otherwise it writes the
        /// frame to filename, replacing any existing file, and returns true.
        /// </summary>
        internal bool SaveAs(string filename, DateTime recTimeUtc)
        {
            if (this.m_nImageLength == 0)
            {
                return false;
            }
            else if (m_fsDataStream == null)
            {
                return false;
            }

            try
            {
                byte[] image = new byte[m_nImageLength];
                m_fsDataStream.Position = m_nImagePosition;
                m_fsDataStream.Read(image, 0, m_nImageLength);

                using (FileStream file = File.Open(filename, FileMode.Create))
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        ms.Write(image, 0, m_nImageLength);
                        
                        
                        // Appends an 8-byte time trailer: milliseconds as a big-endian 16-bit
                        // value, then year minus 1900, month, day, hour, minute and second as one
                        // byte each, so years 1900 to 2155 fit.
                        if (m_pInfo != null)
                        {
                            DateTime dt = m_pInfo.RecordTimeUtc;
                            if (recTimeUtc != DateTime.MinValue)
                            {
                                dt = recTimeUtc;
                            }
                            // HostToNetworkOrder puts the high byte first, e.g. 789 ms is written
                            // as 0x03 0x15.
                            byte[] mmButye = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)dt.Millisecond));
                            ms.Write(mmButye, 0, mmButye.Length);
                            ms.WriteByte((byte)(dt.Year - 1900));
                            ms.WriteByte((byte)(dt.Month));
                            ms.WriteByte((byte)(dt.Day));
                            ms.WriteByte((byte)(dt.Hour));
                            ms.WriteByte((byte)(dt.Minute));
                            ms.WriteByte((byte)(dt.Second));
                        }

                        byte[] buffer = ms.ToArray();
                        file.Write(buffer, 0, buffer.Length);

                        file.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and then rethrown to the caller.
                LogOut.WriteLine(ex.ToString());
                throw ex;
            }

            return true;
        }

        /// <summary>
        /// Granularity at which SearchAndDelete works, from single minute files up to whole years
        /// of day folders.
        /// </summary>
        enum SearchTarget
        {
            Year,
            Month,
            Day,
            Hour,
            Minute
        }

        // 過去現在時刻前側をすべて削除
        public void DeletePast()
        {
            // Holding the camera's lock keeps Store from appending to a file while it is being
            // trimmed.
            lock (m_apPairLock[m_nCameraID-1])
            {
                // 使用中断片
                try
                {
                    // At offset 0 the current frame is the first of its minute, so nothing in this
                    // minute lies before it and both files stay open and untouched.
                    if (m_nImagePosition != 0)
                    {
                        if (m_brIndexReader != null)
                        {
                            string src = Path.Combine(m_strIndexPath, string.Format(TimeFolderNameFormat, m_dtPlaybackTime));
                            // The index is cut at the start of the current record: after a forward
                            // step the reader stands one 32-byte record past it. The data file is
                            // cut at the current frame's offset, so both start at the same frame.
                            long pos = m_brIndexReader.BaseStream.Position - (m_bSearchForFuture ? 32 : 0);

                            // Closed before trimming because TrimFile opens the file with
                            // FileShare.None, which fails while this reader holds it.
                            m_brIndexReader.Close();
                            m_brIndexReader = null;

                            this.TrimFile(src, pos);
                        }
                        if (m_fsDataStream != null)
                        {
                            // The DATA file of the same minute loses the bytes of the frames whose
                            // index records were cut, so both files again start at the same frame.
                            string src = Path.Combine(m_strDataPath, string.Format(TimeFolderNameFormat, m_dtPlaybackTime));

                            m_fsDataStream.Close();
                            m_fsDataStream = null;

                            this.TrimFile(src, m_nImagePosition);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // The current minute is kept, trimmed above when needed, so whole-file deletion starts
            // one minute earlier; if the readers were closed, the next Next or Previous searches
            // again from this time.
            m_dtPlaybackTime = m_dtPlaybackTime.AddMinutes(-1);

            // Runs outside the lock, walking the INDEX tree first and then the DATA tree.
            this.SearchAndDelete(m_strIndexPath, m_dtPlaybackTime);
            this.SearchAndDelete(m_strDataPath, m_dtPlaybackTime);
        }

        // 全削除
        public void DeleteAll()
        {
            // 未来へ遡る
            m_dtPlaybackTime = DateTime.UtcNow;
            // With no minute open, Previous searches backward from now and stops at the newest
            // record at or before now; null means there is nothing stored.
            CameraImageInfo info = this.Previous();
            if (info == null)
            {
                return;
            }

            // The handles are closed so the minute files they hold can be deleted.
            if (m_brIndexReader != null)
            {
                m_brIndexReader.Close();
                m_brIndexReader = null;
            }
            if (m_fsDataStream != null)
            {
                m_fsDataStream.Close();
                m_fsDataStream = null;
            }

            // Deletion starts at that record's minute, so that file and everything before it are
            // removed.
            this.SearchAndDelete(m_strIndexPath, m_dtPlaybackTime);
            this.SearchAndDelete(m_strDataPath, m_dtPlaybackTime);
        }

        /// <summary>
        /// Removes the first position bytes of a file in place by copying the rest to the front in
        /// 4096-byte chunks and cutting the length. E.g. trimming 10000 bytes at 3000 moves 4096
        /// then 2904 bytes to offsets 0 and 4096, and the length becomes 7000.
        /// </summary>
        private void TrimFile(string filename, long position)
        {
            // Offset 0 means there is nothing to remove.
            if (position == 0)
            {
                return;
            }

            using (FileStream file = File.Open(filename, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {

                try
                {
                    // Cast to int, so the remaining size must stay under 2 GB.
                    int newsize = (int)(file.Length - position);

                    byte[] buffer = new byte[4096];

                    // 取得
                    long readpos = position;
                    long writepos = 0;
                    file.Position = readpos;
                    int len = file.Read(buffer, 0, 4096);
                    readpos += len;
                    // Reading stays position bytes ahead of writing, so no byte is overwritten
                    // before it has been copied.
                    while (len > 0)
                    {
                        Thread.Sleep(0);

                        // 書込み
                        file.Position = writepos;
                        file.Write(buffer, 0, len);
                        writepos += len;

                        // 取得
                        file.Position = readpos;
                        len = file.Read(buffer, 0, 4096);
                        readpos += len;
                    }

                    // Cuts off the tail that now repeats bytes already moved forward.
                    file.SetLength(newsize);
                    file.Close();
                }
                catch (FileNotFoundException)
                {
                }
                catch (System.IO.IOException)
                {
                }
            }
        }

        /// <summary>
        /// Deletes one tree's entries for the minute of utc and for every earlier time back to
        /// LowerSearchDate, in ever larger units. From 10:05 it removes minute files 05 to 00, hour
        /// folders 09 to 00, the earlier days of that month, then earlier months of the year, then
        /// whole earlier years.
        /// </summary>
        private void SearchAndDelete(string targetdir, DateTime utc)
        {
            DirectoryInfo idirInfo = new DirectoryInfo(targetdir);
            if (idirInfo.Exists == false)
            {
                return;
            }

            // 最初に削除する時刻のフォルダが存在するか
            SearchTarget sstg = SearchTarget.Minute;
            // directories keeps the starting day's folder; the Hour case deletes inside it, and
            // the Minute case uses the starting hour folder found from it.
            DirectoryInfo[] directories = idirInfo.GetDirectories(utc.ToString("yyyyMMdd"));
            DirectoryInfo[] directoriesHH = new DirectoryInfo[0];
            // The starting day may have no folder (e.g. the point lies just after 00:00): then
            // deletion starts with whole days.
            if (directories.Length == 0)
            {
                // With no folder for the starting day, deletion starts with whole days.
                sstg = SearchTarget.Day;
            }
            else
            {
                directoriesHH = directories[0].GetDirectories(utc.ToString("HH"));
            }
            FileInfo[] files = null;

            // 削除する
            while (utc >= LowerSearchDate)
            {
                // 他のスレッドに処理を渡す
                Thread.Sleep(0);

                DateTime dtOrg = utc;

                switch (sstg)
                {
                    case SearchTarget.Year:
                        try
                        {
                            // The "yyyy*" pattern matches every day folder of that year, so one
                            // pass removes the whole year.
                            directories = idirInfo.GetDirectories(utc.ToString("yyyy*"));
                            if (directories.Length > 0)
                            {
                                foreach (DirectoryInfo directory in directories)
                                {
                                    // 他のスレッドに処理を渡す
                                    Thread.Sleep(0);

                                    try
                                    {
                                        directory.Delete(true);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        utc = utc.AddYears(-1);
                        break;

                    case SearchTarget.Month:
                        try
                        {
                            // The "yyyyMM*" pattern removes every day folder of the month at once.
                            directories = idirInfo.GetDirectories(utc.ToString("yyyyMM*"));
                            if (directories.Length > 0)
                            {
                                foreach (DirectoryInfo directory in directories)
                                {
                                    // 他のスレッドに処理を渡す
                                    Thread.Sleep(0);

                                    try
                                    {
                                        directory.Delete(true);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        utc = utc.AddMonths(-1);
                        // Switches to whole years once the walk steps into the previous year.
                        if (utc.Year != dtOrg.Year)
                        {
                            sstg = SearchTarget.Year; 
                        }
                        break;

                    case SearchTarget.Day:
                        try
                        {
                            directories = idirInfo.GetDirectories(utc.ToString("yyyyMMdd"));
                            if (directories.Length > 0)
                            {
                                foreach (DirectoryInfo directory in directories)
                                {
                                    // 他のスレッドに処理を渡す
                                    Thread.Sleep(0);

                                    try
                                    {
                                        directory.Delete(true);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        utc = utc.AddDays(-1);
                        // Switches to whole months once the walk steps into the previous month.
                        if (utc.Month != dtOrg.Month)
                        {
                            sstg = SearchTarget.Month;
                        }
                        break;

                    case SearchTarget.Hour:
                        try
                        {
                            // Hours are always looked up inside the starting day's folder found at
                            // the top.
                            directoriesHH = directories[0].GetDirectories(utc.ToString("HH"));
                            if (directoriesHH.Length > 0)
                            {
                                foreach (DirectoryInfo directory in directoriesHH)
                                {
                                    // 他のスレッドに処理を渡す
                                    Thread.Sleep(0);

                                    try
                                    {
                                        directory.Delete(true);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            try
                            {
                                // A non-recursive delete removes the day folder only once it is
                                // empty; otherwise the error is ignored.
                                directories[0].Delete(false);
                            }
                            catch
                            {
                            }
                        }
                        catch
                        {
                        }
                        utc = utc.AddHours(-1);
                        if (utc.Day != dtOrg.Day)
                        {
                            sstg = SearchTarget.Day;
                        }
                        break;

                    case SearchTarget.Minute:
                        try
                        {
                            // A missing hour folder leaves directoriesHH empty; the index error is
                            // caught and the walk still moves back one minute.
                            files = directoriesHH[0].GetFiles(utc.ToString("mm"));
                            if (files.Length > 0)
                            {
                                foreach (FileInfo file in files)
                                {
                                    // 他のスレッドに処理を渡す
                                    Thread.Sleep(0);

                                    try
                                    {
                                        file.Delete();
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            try
                            {
                                // Removes the hour folder only once no minute file is left in it.
                                directoriesHH[0].Delete(false);
                            }
                            catch
                            {
                            }
                        }
                        catch
                        {
                        }
                        // At 00:00 the walk goes to 23:59 of the previous day in Day mode, because
                        // the Hour case would look for that hour inside the starting day's folder.
                        if (utc.Minute == 0 && dtOrg.Hour == 0)
                        {
                            utc = utc.AddMinutes(-1);
                            sstg = SearchTarget.Day;
                        }
                        else
                        {
                            utc = utc.AddMinutes(-1);
                            // Leaving the starting hour, e.g. going from 10:00 to 09:59, switches
                            // to deleting whole hour folders.
                            if (utc.Hour != dtOrg.Hour)
                            {
                                sstg = SearchTarget.Hour;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the INDEX and DATA files of the nearest minute at or after (forward) or at or
        /// before (backward) the minute of m_dtPlaybackTime that has data. Empty days and hours
        /// are passed over by listing the folders. Returns false when there is no more data in
        /// that direction. Both files are opened with FileShare.ReadWrite so Store can keep
        /// appending to the current minute.
        /// </summary>
        private bool Search(bool forward)
        {
            DateTime dt = m_dtPlaybackTime;
            // Truncated to the minute, because the file names carry only minutes.
            DateTime target = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, 0);
            // Going backward, nothing before LowerSearchDate is examined.
            if (!forward && target < LowerSearchDate)
            {
                return false;
            }
            // Only the INDEX tree is listed; a minute is used only if OpenMinute also finds its
            // DATA file.
            foreach (DateTime day in ListTimes(m_strIndexPath, "yyyyMMdd", forward))
            {
                if (forward ? day < target.Date : day > target.Date)
                {
                    continue;
                }
                string dayDir = Path.Combine(m_strIndexPath, day.ToString("yyyyMMdd"));
                foreach (DateTime hour in ListTimes(dayDir, "HH", forward))
                {
                    DateTime dayHour = day.AddHours(hour.Hour);
                    // Going forward, hours before the target's hour are skipped; going backward,
                    // hours starting after the target are skipped; the target's own hour is kept
                    // either way.
                    if (forward ? dayHour < target.AddMinutes(-target.Minute) : dayHour > target)
                    {
                        continue;
                    }
                    foreach (DateTime minute in ListTimes(Path.Combine(dayDir, hour.ToString("HH")), "mm", forward))
                    {
                        DateTime t = dayHour.AddMinutes(minute.Minute);
                        if (forward ? t < target : t > target)
                        {
                            continue;
                        }
                        if (!forward && t < LowerSearchDate)
                        {
                            return false;
                        }
                        // A minute whose DATA file is missing is passed over and the scan goes on.
                        if (OpenMinute(t, forward))
                        {
                            // Another minute than the target: move the time inside it so that the
                            // first scan does not skip its records.
                            if (t != target)
                            {
                                // E.g. searching back from 10:03 and opening 09:58 sets the time
                                // to 09:58:59.999.
                                m_dtPlaybackTime = forward ? t : t.AddMilliseconds(59999);
                            }
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        // Day, hour or minute entries of a folder (folders for days and hours, files for minutes),
        // parsed with the given format and sorted in the search direction.
        private static System.Collections.Generic.List<DateTime> ListTimes(string dir, string format, bool forward)
        {
            System.Collections.Generic.List<DateTime> list = new System.Collections.Generic.List<DateTime>();
            if (!Directory.Exists(dir))
            {
                return list;
            }
            // Minutes are stored as files, while days and hours are folders.
            string[] entries = format == "mm" ? Directory.GetFiles(dir) : Directory.GetDirectories(dir);
            foreach (string entry in entries)
            {
                DateTime t;
                // Names that don't match the format exactly are ignored. For "HH" and "mm" the
                // parsed date part is not the folder's date, so Search uses only the Hour or
                // Minute of these results.
                if (DateTime.TryParseExact(Path.GetFileName(entry), format, System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None, out t))
                {
                    list.Add(t);
                }
            }
            list.Sort();
            // A backward search gets the newest entries first.
            if (!forward)
            {
                list.Reverse();
            }
            return list;
        }

        // Opens the INDEX and DATA files of one minute, placed at its start (forward) or at its end
        // (backward, data position = sum of the lengths of the complete index records).
        private bool OpenMinute(DateTime minute, bool forward)
        {
            string formatted = string.Format(TimeFolderNameFormat, minute);
            string indexfile = Path.Combine(m_strIndexPath, formatted);
            string datafile = Path.Combine(m_strDataPath, formatted);
            // Both files must exist; otherwise no handle is opened and false lets Search try
            // another minute.
            if (!File.Exists(indexfile) || !File.Exists(datafile))
            {
                return false;
            }
            // FileShare.ReadWrite lets Store keep appending to this minute while it is being read.
            m_brIndexReader = new BinaryReader(File.Open(indexfile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            m_fsDataStream = File.Open(datafile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            // Reset so that the first forward step starts at offset 0.
            m_nImageLength = 0;
            m_nImagePosition = 0;
            if (!forward)
            {
                // Rounded down to whole records, so a record still being written at the end is
                // ignored; e.g. with record size S and an index length of 3S + 10, end is 3S.
                long end = m_brIndexReader.BaseStream.Length / CameraImageInfo.SizeOnStorage * CameraImageInfo.SizeOnStorage;
                for (long pos = 0; pos < end; pos += CameraImageInfo.SizeOnStorage)
                {
                    m_brIndexReader.BaseStream.Position = pos;
                    // E.g. lengths 100, 200 and 300 give offset 600, the end of the last frame,
                    // from which Previous subtracts. Previous steps back 32 bytes per record, so
                    // SizeOnStorage and that step must describe the same record size.
                    m_nImagePosition += m_brIndexReader.ReadInt32();
                }
                m_brIndexReader.BaseStream.Position = end;
            }
            return true;
        }
    }
}

/*
 * Holds one scoreboard record as a 151-byte buffer and exposes its fixed-width fields as string
 * properties. Setters call InsertSBData, which writes padded text into the buffer and publishes
 * true on OnDataChanged when bytes 0 to 136 differ from the last published snapshot. Getters
 * decode a byte range back to text. SBDataFactory picks the subclass for a sport and falls back to
 * the base record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Text;

namespace CalreRix.Model
{
    public class SBData
    {
        protected List<byte> _sbData;
        /// <summary>
        /// Snapshot taken at the last notification. It starts as all zero bytes while the live
        /// buffer starts as spaces, so the first insert of any value always publishes.
        /// </summary>
        private List<byte> _oldSbData;

        public string Sport
        {
            get { return GetStringFromPositions(0, 1); }
            set { InsertSBData(value, 0, 1); }
        }

        public virtual string Clock
        {
            get { return GetStringFromPositions(2, 5); }
            set { InsertSBData(value, 2, 5); }
        }

        public string InboundChannelNumber
        {
            get { return GetStringFromPositions(131, 131); }
            set { InsertSBData(value, 131, 131); }
        }

        public string BotNumberHex
        {
            get { return GetStringFromPositions(132, 137); }
            set { InsertSBData(value, 132, 137); }
        }

        public string TimeStamp
        {
            get { return GetStringFromPositions(138, 149); }
            set { InsertSBData(value, 138, 149); }
        }

        /// <summary>
        /// ToArray returns a copy, so edits to the returned array never reach the record.
        /// </summary>
        public byte[] GetSBDataArray
        {
            get { return _sbData.ToArray(); }
        }

        /// <summary>
        /// OnNext runs subscribers synchronously on the thread that called InsertSBData, while the
        /// lock on _oldSbData is held.
        /// </summary>
        public ISubject<bool> OnDataChanged = new Subject<bool>();

        public SBData()
        {
            InitSBData();
        }

        public void InsertSBData(string data, int startIndex, int endIndex, bool forceSend = false)
        {
            try
            {
                // The range is inclusive, so the width is endIndex − startIndex + 1; for example,
                // (11, 12) gives width 2.
                char[] newData = GetCharArray(data, endIndex - startIndex + 1);
                var nDataLength = newData.Length;

                lock (this._sbData)
                {
                    for (int i = 0; i < nDataLength; i++)
                    {
                        // The guard is on the offset into the value, not the buffer index, so one
                        // write covers at most 131 characters from startIndex.
                        if (i <= 130)
                        {
                            // Each char is narrowed to its low 8 bits, so ASCII text round-trips
                            // through the getter unchanged.
                            this._sbData[i + startIndex] = (byte)newData[i];
                        }
                    }
                }

                lock (this._oldSbData)
                {
                    // GetRange(0, 137) compares only indexes 0 to 136, so a write confined to
                    // TimeStamp or index 137 publishes nothing unless forceSend is true. When a
                    // notification does go out, the snapshot copies the whole buffer.
                    if (!this._sbData.GetRange(0, 137).SequenceEqual(this._oldSbData.GetRange(0, 137)) | forceSend)
                    {
                        this._oldSbData = new List<byte>(this._sbData);
                        this.OnDataChanged.OnNext(true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a null value or a range past index 150, is caught and
                // only its message printed. The caller gets no error, and bytes written before the
                // failure stay in the buffer.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Writes from index 0 with width data.Length + 1, so "AB" is stored as "AB " at 0–2.
        /// data.Length is read outside any try block, so a null value throws to the caller here.
        /// </summary>
        public void InsertSBData(string data, bool forceSend = false)
        {
            InsertSBData(data, 0, data.Length, forceSend);
        }

        /// <summary>
        /// Scans the whole buffer for bytes whose index lies in the inclusive range, then decodes
        /// them as UTF-8.
        /// </summary>
        protected string GetStringFromPositions(int startIndex, int endIndex)
        {
            var characters = this._sbData.Where((data, index) => index >= startIndex && index <= endIndex).ToArray();
            return new string(Encoding.UTF8.GetChars(characters, 0, characters.Length));
        }

        /// <summary>
        /// endIndex here is the field width: "12345" with width 4 gives "1234", and "7" with width
        /// 2 gives "7 ".
        /// </summary>
        private char[] GetCharArray(string data, int endIndex)
        {
            if (data.Length > endIndex)
            {
                return data.Substring(0, endIndex).ToCharArray();
            }

            var builder = new StringBuilder(data);
            while (builder.Length < endIndex)
            {
                builder.Append(" ");
            }

            return builder.ToString().ToCharArray();
        }

        /// <summary>
        /// Indexes 0 to 149 start as spaces and 150 as a newline, so a field that was never set
        /// reads back as spaces.
        /// </summary>
        private void InitSBData()
        {
            this._sbData = new List<byte>(new byte[151]);
            this._oldSbData = new List<byte>(new byte[151]);

            for (int i = 0; i < 150; i++)
            {
                this._sbData[i] = (byte)' ';
            }

            this._sbData[150] = (byte)'\n';
        }
    }

    public static class SBDataFactory
    {
        public static SBData Create(Configuration.SportType sport)
        {
            switch (sport)
            {
                case Configuration.SportType.Baseball:
                    {
                        return new BaseballSBData();
                    }
                case Configuration.SportType.Football:
                    {
                        return new FootballSBData();
                    }
                case Configuration.SportType.Basketball:
                    {
                        return new BasketballSBData();
                    }
                case Configuration.SportType.Volleyball:
                    {
                        return new VolleyballSBData();
                    }
                case Configuration.SportType.Soccer:
                    {
                        return new SoccerSBData();
                    }
                case Configuration.SportType.Tennis:
                    {
                        return new TennisSBData();
                    }
                // Sports without a case get the base record, which has only the Sport, Clock,
                // InboundChannelNumber, BotNumberHex and TimeStamp fields.
                default:
                    {
                        return new SBData(); ;
                    }
            }
        }
    }
}

using System;

namespace MD5
{
    /// <summary>
    /// Used for data that is about to be hashed
    /// </summary>
    public class MD5ChangingEventArgs : EventArgs
    {
        public readonly byte[] NewData;

        public MD5ChangingEventArgs(byte[] data)
        {
            // deep copy data
            byte[] d = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
                d[i] = data[i];
            NewData = d;
        }

        public MD5ChangingEventArgs(String data)
        {
            // deep copy data
            byte[] d = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
                d[i] = (byte)data[i];
            NewData = d;
        }
    }


    /// <summary>
    /// Used for hashed data
    /// </summary>
    public class MD5ChangedEventArgs : EventArgs
    {
        public readonly byte[] NewData;
        public readonly string FingerPrint;

        public MD5ChangedEventArgs(byte[] data, string HashedValue)
        {
            // deep copy data
            byte[] d = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
                d[i] = data[i];
            NewData = d;

            FingerPrint = HashedValue;
        }

        public MD5ChangedEventArgs(String data, string HashedValue)
        {
            // deep copy data
            byte[] d = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
                d[i] = (byte)data[i];
            NewData = d;

            FingerPrint = HashedValue;
        }
    }
}

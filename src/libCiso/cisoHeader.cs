using System;

namespace libCiso
{
    internal class cisoHeader
    {
        private byte[] _magic;
        private UInt64 _totalBytes;
        private UInt32 _blockSize;
        private byte _align;

        public byte[] Magic
        {
            get
            {
                return _magic;
            }
        }

        public UInt64 TotalBytes
        {
            get
            {
                return _totalBytes;
            }
        }

        public UInt32 BlockSize
        {
            get
            {
                return _blockSize;
            }
        }

        public byte Align
        {
            get
            {
                return _align;
            }
        }

        public cisoHeader(byte[] buffer)
        {
            // 24 little-endian bytes: "CISO" at 0, header size at 4, total bytes at 8, block size
            // at 16, version at 20, align at 21 and two reserved bytes. The header size and
            // version are not needed to read the image.
            _magic = new byte[4];
            Array.Copy(buffer, 0, _magic, 0, 4);
            _totalBytes = BitConverter.ToUInt64(buffer, 8);
            _blockSize = BitConverter.ToUInt32(buffer, 16);
            _align = buffer[21];
        }
    }
}

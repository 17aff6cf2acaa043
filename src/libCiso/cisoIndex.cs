/*
 * Decodes a table of numBlocks+1 four-byte entries from a raw buffer into offsets (the low 31
 * bits) and plain flags (the top bit). The constructor works on its own copy of the buffer.
 * UpdateIndexBufferEntry then keeps the arrays and that byte copy in step.
 */
using System;

namespace libCiso
{
    internal class cisoIndex
    {
        private byte[] _indexBuffer;
        private uint[] _index;
        private bool[] _plain;

        /// <summary>
        /// The setter swaps the bytes without re-reading Index or Plain, so those arrays keep their
        /// old values.
        /// </summary>
        public byte[] IndexBuffer
        {
            set
            {
                _indexBuffer = value;
            }
            get
            {
                return _indexBuffer;
            }
        }

        public uint[] Index
        {
            get
            {
                return _index;
            }
        }

        public bool[] Plain
        {
            get
            {
                return _plain;
            }
        }

        public cisoIndex(byte[] buffer, uint numBlocks)
        {
            // The ulong casts keep numBlocks+1 from wrapping. For example, 3 blocks need 16 bytes,
            // so a 15-byte buffer gives 15/4=3 and throws.
            if ((ulong)numBlocks + 1 > (ulong)buffer.Length / 4)
            {
                throw new ArgumentException("Index buffer is too small for the number of blocks.", "buffer");
            }
            _indexBuffer = new byte[buffer.Length];
            for (int i = 0; i < buffer.Length; i++)
            {
                _indexBuffer[i] = buffer[i];
            }
            _index = new uint[numBlocks+1];
            _plain = new bool[numBlocks+1];

            for (int i = 0; i < numBlocks + 1; i++)
            {
                uint uintIndex = BitConverter.ToUInt32(_indexBuffer, 4 * i);
                // An entry of 0x80000005 yields offset 5 with plain set.
                _index[i] = (uintIndex & 0x7FFFFFFF);
                _plain[i] = (uintIndex & 0x80000000) != 0;
            }
        }

        public void UpdateIndexBufferEntry(int indexPos, uint newIndex, bool newPlain)
        {
            _index[indexPos] = newIndex;
            _plain[indexPos] = newPlain;
            // The flag is packed back into the top bit so the stored bytes decode to the same
            // values.
            uint newIndexUint = ((newPlain) ? (newIndex | 0x80000000) : newIndex);
            byte[] convAr = BitConverter.GetBytes(newIndexUint);
            for (int i = 0; i < 4; i++)
            {
                _indexBuffer[(4 * indexPos) + i] = convAr[i];
            }
        }
    }
}

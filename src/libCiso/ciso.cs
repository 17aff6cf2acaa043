using System;
using System.Text;
using System.IO;
using System.Drawing;

/*
 * DateTime    : 10 Juni 2009
 * library PSP (Play Station Portable) CISO format (compressed ISO)  
 * modif      : 15 Juni 2009
 * modul      : Class ciso.cs
 */
//----------------------------------------------
namespace libCiso
{
    //----------------------------------------------
    class ciso
    {
        // --- CISO header = 24 bytes -----
        private const Int32 hdrSize = 24;
        private String _csoFileName;

        private cisoHeader _hdr; // 24 bytes (hdrSize)
        private UInt32 _totalBlocks; // header's count of blocks
        private UInt32 _indexSize; // (totalBlocks+1) * 4 

        private cisoIndex _idx;

        private Boolean _validHeader;
        private Boolean _validIndex;

        public String CsoFileName
        { get { return this._csoFileName; } set { this._csoFileName = value; } }

        public cisoHeader CsoHdr { get { return this._hdr; } }
        public UInt32 TotalBlocks { get { return this._totalBlocks; } }
        public UInt32 IndexSize { get { return this._indexSize; } }

        public cisoIndex CsoIdx { get { return this._idx; } }
        public Boolean ValidHeader { get { return this._validHeader; } }
        public Boolean ValidIndex { get { return this._validIndex; } }

        // constructor
        public ciso(String sFileIn)
        {
            // Variables
            /** fsIn   -- CIso filestream  */
            FileStream fsIn;
            /** bytesRead -- reading count bytes  */
            Int32 bytesRead;
            /** baBuffer -- buffer for header  */
            Byte[] baBuffer;
            /*
            * open stream to read from file
            */
            this._csoFileName = sFileIn;
            // The file is opened only to read the header and index, and it is closed on every path
            // before the constructor ends.
            fsIn = new FileStream(sFileIn, FileMode.Open, FileAccess.Read, FileShare.Read);

            /*
            * read ciso-header = 24 bytes
            * create array with 24 bytes;
            * fill array with read data from file
            */
            this._validHeader = false;
            baBuffer = new Byte[hdrSize]; // 24 bytes for CISO Header
            fsIn.Position = 0; // set position for read
            bytesRead = fsIn.Read(baBuffer, 0, baBuffer.Length);
            // A file shorter than 24 bytes leaves the header unset and both valid flags false.
            if (bytesRead != baBuffer.Length) // fehler
            {
                fsIn.Close();
                this._validHeader = false;
                return;
            }

            this._hdr = new cisoHeader(baBuffer); // 24 bytes (hdrSize)
            this._validHeader = ValidateHeader();
            if (!this._validHeader)
            {
                fsIn.Close();
                return;
            }
            
            /*
            * calculate the indexsize:
            * indexsize = (totalBlocks+1) * 4;
            * totalBlocks = TotalBytes divide BlockSize
            * 
            * read the offsets from ciso-index;
            * create array with indexsize-bytes;
            * fill array with read data from file; 
            * read from position: hdrSize;
            */
            this._validIndex = false;
            // Block count is total bytes divided by block size, rounded down; e.g. 0x10000000
            // bytes / 2048 gives 131072 blocks.
            UInt64 blockCount = this._hdr.TotalBytes / this._hdr.BlockSize;
            // The index holds one more entry than there are blocks, so (blockCount + 1) * 4 bytes
            // must fit after the 24-byte header. The first test keeps that product inside a UInt32
            // before it is stored in _indexSize.
            if (blockCount >= UInt32.MaxValue / 4 || (blockCount + 1) * 4 > (UInt64)(fsIn.Length - hdrSize))
            {
                fsIn.Close();
                return;
            }
            this._totalBlocks = (UInt32)blockCount;
            // Cannot overflow, because the check above keeps blockCount below UInt32.MaxValue / 4.
            this._indexSize = (this._totalBlocks + 1) * 4;

            baBuffer = new Byte[this._indexSize]; // indexSize
            fsIn.Position = hdrSize; // set position for read
            bytesRead = fsIn.Read(baBuffer, 0, baBuffer.Length);
            if (bytesRead != baBuffer.Length) // fehler
            {
                fsIn.Close();
                this._validIndex = false;
                return;
            }
            
            // The index decides for each block whether it is plain or compressed, and
            // DecompressSingleBlock relies on that.
            this._idx = new cisoIndex(baBuffer, this._totalBlocks);
            this._validIndex = true;
            fsIn.Close();
        }

        // ------------------------------------------------------------
        // ------------------ Check valid header ----------------------
        private Boolean ValidateHeader()
        {
            // The first four bytes must spell "CISO".
            if (this._hdr.Magic[0] != 0x43) { return false; } // C
            if (this._hdr.Magic[1] != 0x49) { return false; } // I
            if (this._hdr.Magic[2] != 0x53) { return false; } // S
            if (this._hdr.Magic[3] != 0x4F) { return false; } // O

            // Both values must be positive, because the block count divides by BlockSize.
            if (this._hdr.BlockSize <= 0) { return false; }
            if (this._hdr.TotalBytes <= 0) { return false; }

             return true;
        }

        /* read ICON0.PNG and PARAM.SFO from ISO/CSO UMD-Image
        * 
        * search from block 0x10 for the block whose first byte is 0x01,
        * read the path table from it and look for the PSP_GAME directory,
        * then read ICON0.PNG and PARAM.SFO from the entries of that directory.
        */
        public Boolean GetIconAndParamSfo(out MemoryStream msIcon, out MemoryStream msParamSfo)
        {
            // Variables
            /** fsIn   -- cso filestream  */
            FileStream fsIn;
            /** iMatch -- Count for matching of the Icon0.png and PARAM.SFO */
            Int32 iMatch = 0;

            // initiate
            msIcon = null;
            msParamSfo = null;

            // check if total count of blocks is too small
            if (!this._validIndex || this._totalBlocks < 0x8800 / this._hdr.BlockSize)
            {
                return false;
            }

            // open cso container
            fsIn = new FileStream(this._csoFileName, FileMode.Open, FileAccess.Read, FileShare.Read);

            #region --- Begin seeking for block of PARAM.SFO ---
            Int32 findStart = 0x10;
            Byte[] baBlock = new Byte[0];

            // Starts at block 0x10 and scans forward until a block whose first byte is 0x01 turns
            // up. A first byte of 0xFF ends the search with failure.
            for (; this._totalBlocks > findStart; findStart++)
            {
                // fill buffer with decompressed data from cso-file by start-block
                if (!DecompressSingleBlock(findStart, out baBlock))
                {
                    fsIn.Close();
                    return false;
                }
                else if (baBlock.Length == 0)
                {
                    fsIn.Close();
                    return false;
                }
                else if (baBlock[0] == 0x01)// buffer found
                {
                    break;
                }
                else if (baBlock[0] == 0xFF) // buffer not found
                {
                    fsIn.Close();
                    return false;
                }
            }
            #endregion

            #region --- Seek from block for icon0.png and param.sfo ---

            // The block must be at least 0x90 bytes so that the reads at 0x84 and 0x8C stay inside
            // it.
            if (baBlock.Length < 0x90) { fsIn.Close(); return false; }
            // 0x84 holds the size of the table read below, and 0x8C holds the block number where
            // that table is stored.
            Int32 pathTableSize = BitConverter.ToInt32(baBlock, 0x84);
            Int32 pathTableBlock = BitConverter.ToInt32(baBlock, 0x8C);

            // read the path table
            if (pathTableSize > 2048) { fsIn.Close(); return false; }
            if (!DecompressSingleBlock(pathTableBlock, out baBlock))
            {
                fsIn.Close();
                return false;
            }

            // find the PSP_GAME directory
            Int32 i = 0;
            // Each table record has a name length byte at offset 0, a 4-byte block number at
            // offset 2, and the name starting at offset 8.
            while (i < pathTableSize && i < baBlock.Length)
            {
                Byte nameLength = baBlock[i];
                if (nameLength == 0)
                {
                    break;
                }
                // Stops if the name would run past the decompressed block.
                if (i + 0x8 + nameLength > baBlock.Length)
                {
                    break;
                }

                Byte[] baName = new Byte[nameLength];
                Array.Copy(baBlock, i + 0x8, baName, 0, nameLength);
                if ("PSP_GAME" == Encoding.ASCII.GetString(baName).ToUpper())
                {
                    // The block number stored at offset 2 of this record is the location of the
                    // PSP_GAME directory.
                    Int32 gameDirBlock = BitConverter.ToInt32(baBlock, i + 2);
                    // decompress block 
                    if (!DecompressSingleBlock(gameDirBlock, out baBlock))
                    {
                        fsIn.Close();
                        return false;
                    }

                    // get index from directory entries
                    Int32 posCon = 0;
                    // Each directory record has its length at offset 0, its start block at 0x2,
                    // its file size at 0xA, its name length at 32, and its name at 0x21.
                    while (posCon < 2048 && posCon + 0x21 <= baBlock.Length)
                    {
                        Int32 entrySize_u8 = baBlock[posCon];
                        // A zero record length ends the scan, which also prevents an endless loop
                        // on posCon.
                        if (entrySize_u8 == 0)
                        {
                            break;
                        }

                        Int32 nameSize_u8 = baBlock[posCon + 32];
                        if (posCon + 0x21 + nameSize_u8 > baBlock.Length)
                        {
                            break;
                        }
                        Byte[] fileName = new Byte[nameSize_u8];
                        Array.Copy(baBlock, posCon + 0x21, fileName, 0, nameSize_u8);

                        if ("ICON0.PNG" == Encoding.ASCII.GetString(fileName).ToUpper())
                        {
                            Int32 ICO_addr = BitConverter.ToInt32(baBlock, posCon + 0x2);
                            Int32 ICO_Size = BitConverter.ToInt32(baBlock, posCon + 0xA);
                            msIcon = new MemoryStream();

                            // File data is stored in consecutive blocks of 2048 bytes. A 5000-byte
                            // file takes 2048 + 2048 + 904 bytes from three blocks in a row.
                            while (ICO_Size > 0)
                            {
                                Byte[] buffer;
                                // Each block must hold at least as many bytes as this step copies,
                                // or the read fails.
                                if (!DecompressSingleBlock(ICO_addr, out buffer) || buffer.Length < Math.Min(ICO_Size, 2048))
                                {
                                    fsIn.Close();
                                    return false;
                                }
                                if (ICO_Size > 2048)
                                {
                                    msIcon.Write(buffer, 0, 2048);
                                    ICO_Size -= 2048;
                                }
                                else
                                {
                                    msIcon.Write(buffer, 0, ICO_Size);
                                    ICO_Size = 0;
                                }
                                ICO_addr += 1;
                            }
                            iMatch++;
                        }
                        else if ("PARAM.SFO" == Encoding.ASCII.GetString(fileName).ToUpper())
                        {
                            Int32 PSF_addr = BitConverter.ToInt32(baBlock, posCon + 0x2);
                            Int32 PSF_Size = BitConverter.ToInt32(baBlock, posCon + 0xA);
                            msParamSfo = new MemoryStream();

                            while (PSF_Size > 0)
                            {
                                Byte[] buffer;
                                if (!DecompressSingleBlock(PSF_addr, out buffer) || buffer.Length < Math.Min(PSF_Size, 2048))
                                {
                                    fsIn.Close();
                                    return false;
                                }

                                if (PSF_Size > 2048)
                                {
                                    msParamSfo.Write(buffer, 0, 2048);
                                    PSF_Size -= 2048;
                                }
                                else
                                {
                                    msParamSfo.Write(buffer, 0, PSF_Size);
                                    PSF_Size = 0;
                                }
                                PSF_addr += 1;
                            }
                            iMatch++;
                        }

                        // Stops once both files are found. If either one is missing, the method
                        // still returns true and that stream stays null.
                        if (iMatch == 2)
                        {
                            break;
                        }

                        posCon = posCon + entrySize_u8;
                    }

                    // Only the first PSP_GAME record is examined.
                    break;
                }

                // Moves to the next record: 8 bytes, the name, and a pad byte after an odd-length
                // name.
                i = i + 8 + nameLength + (nameLength % 2);
            }

            #endregion

            // clean up
            fsIn.Close();
            return true;
        }

        /* read ICON0.PNG, PIC1.PNG and PARAM.SFO from ISO/CSO UMD-Image
        * 
        * search from block 0x10 for the block whose first byte is 0x01,
        * read the path table from it and look for the PSP_GAME directory,
        * then read ICON0.PNG, PIC1.PNG and PARAM.SFO from the entries of that directory.
        */
        public Boolean GetIconPic1AndParamSfo(out MemoryStream msIcon, out MemoryStream msPic1, out MemoryStream msParamSfo)
        {
            // Variables
            /** fsIn   -- cso filestream  */
            FileStream fsIn;
            /** iMatch -- Count for matching of the Icon0.png, Pic1.png and PARAM.SFO */
            Int32 iMatch = 0;

            // initiate
            msIcon = null;
            msPic1 = null;
            msParamSfo = null;

            // check if total count of blocks is too small
            if (!this._validIndex || this._totalBlocks < 0x8800 / this._hdr.BlockSize)
            {
                return false;
            }

            // open cso container
            fsIn = new FileStream(this._csoFileName, FileMode.Open, FileAccess.Read, FileShare.Read);

            #region --- Begin seeking for block of PARAM.SFO ---
            Int32 findStart = 0x10;
            Byte[] baBlock = new Byte[0];

            // Same search for the first block starting with 0x01, beginning at block 0x10.
            for (; this._totalBlocks > findStart; findStart++)
            {
                // fill buffer with decompressed data from cso-file by start-block
                if (!DecompressSingleBlock(findStart, out baBlock))
                {
                    fsIn.Close();
                    return false;
                }
                else if (baBlock.Length == 0)
                {
                    fsIn.Close();
                    return false;
                }
                else if (baBlock[0] == 0x01)// buffer found
                {
                    break;
                }
                else if (baBlock[0] == 0xFF) // buffer not found
                {
                    fsIn.Close();
                    return false;
                }
            }
            #endregion

            #region --- Seek from block for icon0.png, pic1.png and param.sfo ---

            // 0x90 bytes are needed for the fields at 0x84 and 0x8C.
            if (baBlock.Length < 0x90) { fsIn.Close(); return false; }
            Int32 pathTableSize = BitConverter.ToInt32(baBlock, 0x84);
            Int32 pathTableBlock = BitConverter.ToInt32(baBlock, 0x8C);

            // read the path table
            if (pathTableSize > 2048) { fsIn.Close(); return false; }
            if (!DecompressSingleBlock(pathTableBlock, out baBlock))
            {
                fsIn.Close();
                return false;
            }

            // find the PSP_GAME directory
            Int32 i = 0;
            // Same table layout as in GetIconAndParamSfo: name length at 0, block number at 2,
            // name at 8.
            while (i < pathTableSize && i < baBlock.Length)
            {
                Byte nameLength = baBlock[i];
                if (nameLength == 0)
                {
                    break;
                }
                if (i + 0x8 + nameLength > baBlock.Length)
                {
                    break;
                }

                Byte[] baName = new Byte[nameLength];
                Array.Copy(baBlock, i + 0x8, baName, 0, nameLength);
                if ("PSP_GAME" == Encoding.ASCII.GetString(baName).ToUpper())
                {
                    Int32 gameDirBlock = BitConverter.ToInt32(baBlock, i + 2);
                    // decompress block 
                    if (!DecompressSingleBlock(gameDirBlock, out baBlock))
                    {
                        fsIn.Close();
                        return false;
                    }

                    // get index from directory entries
                    Int32 posCon = 0;
                    // Same directory record layout: length at 0, block at 0x2, size at 0xA, name
                    // length at 32, name at 0x21.
                    while (posCon < 2048 && posCon + 0x21 <= baBlock.Length)
                    {
                        Int32 entrySize_u8 = baBlock[posCon];
                        if (entrySize_u8 == 0)
                        {
                            break;
                        }

                        Int32 nameSize_u8 = baBlock[posCon + 32];
                        if (posCon + 0x21 + nameSize_u8 > baBlock.Length)
                        {
                            break;
                        }
                        Byte[] fileName = new Byte[nameSize_u8];
                        Array.Copy(baBlock, posCon + 0x21, fileName, 0, nameSize_u8);

                        if ("ICON0.PNG" == Encoding.ASCII.GetString(fileName).ToUpper())
                        {
                            Int32 ICO_addr = BitConverter.ToInt32(baBlock, posCon + 0x2);
                            Int32 ICO_Size = BitConverter.ToInt32(baBlock, posCon + 0xA);
                            msIcon = new MemoryStream();

                            while (ICO_Size > 0)
                            {
                                Byte[] buffer;
                                if (!DecompressSingleBlock(ICO_addr, out buffer) || buffer.Length < Math.Min(ICO_Size, 2048))
                                {
                                    fsIn.Close();
                                    return false;
                                }
                                if (ICO_Size > 2048)
                                {
                                    msIcon.Write(buffer, 0, 2048);
                                    ICO_Size -= 2048;
                                }
                                else
                                {
                                    msIcon.Write(buffer, 0, ICO_Size);
                                    ICO_Size = 0;
                                }
                                ICO_addr += 1;
                            }
                            iMatch++;
                        }
                        else if ("PIC1.PNG" == Encoding.ASCII.GetString(fileName).ToUpper())
                        {
                            Int32 PIC_addr = BitConverter.ToInt32(baBlock, posCon + 0x2);
                            Int32 PIC_Size = BitConverter.ToInt32(baBlock, posCon + 0xA);
                            msPic1 = new MemoryStream();

                            while (PIC_Size > 0)
                            {
                                Byte[] buffer;
                                // PIC1.PNG is read the same way as the icon, as consecutive
                                // 2048-byte blocks, with the last block cut to the remaining size.
                                if (!DecompressSingleBlock(PIC_addr, out buffer) || buffer.Length < Math.Min(PIC_Size, 2048))
                                {
                                    fsIn.Close();
                                    return false;
                                }
                                if (PIC_Size > 2048)
                                {
                                    msPic1.Write(buffer, 0, 2048);
                                    PIC_Size -= 2048;
                                }
                                else
                                {
                                    msPic1.Write(buffer, 0, PIC_Size);
                                    PIC_Size = 0;
                                }
                                PIC_addr += 1;
                            }
                            iMatch++;
                        }
                        else if ("PARAM.SFO" == Encoding.ASCII.GetString(fileName).ToUpper())
                        {
                            Int32 PSF_addr = BitConverter.ToInt32(baBlock, posCon + 0x2);
                            Int32 PSF_Size = BitConverter.ToInt32(baBlock, posCon + 0xA);
                            msParamSfo = new MemoryStream();

                            while (PSF_Size > 0)
                            {
                                Byte[] buffer;
                                if (!DecompressSingleBlock(PSF_addr, out buffer) || buffer.Length < Math.Min(PSF_Size, 2048))
                                {
                                    fsIn.Close();
                                    return false;
                                }

                                if (PSF_Size > 2048)
                                {
                                    msParamSfo.Write(buffer, 0, 2048);
                                    PSF_Size -= 2048;
                                }
                                else
                                {
                                    msParamSfo.Write(buffer, 0, PSF_Size);
                                    PSF_Size = 0;
                                }
                                PSF_addr += 1;
                            }
                            iMatch++;
                        }

                        // All three files must be found to stop early. Missing files leave their
                        // stream null while the method still returns true.
                        if (iMatch == 3)
                        {
                            break;
                        }

                        posCon = posCon + entrySize_u8;
                    }

                    break;
                }

                // Advances past the record exactly as the two-file method does.
                i = i + 8 + nameLength + (nameLength % 2);
            }

            #endregion

            // clean up
            fsIn.Close();
            return true;
        }

        /// <summary>
        /// decompress a block from cso file
        /// at first we need block address end block address 
        /// we get it from index table (find in ciso-index for specified block position)
        /// calculate positions from index table
        /// </summary>
        public Boolean DecompressSingleBlock(Int32 blockNum, out Byte[] retBA)
        {
            // check if valid blockNum
            if (!this._validIndex || blockNum < 0 || blockNum >= this._totalBlocks)
            {
                retBA = new Byte[0];
                return false;
            }

            // get Start and End block position from index table
            UInt32 startBlockPos = this._idx.Index[blockNum];
            UInt32 endBlockPos;
            Boolean plain = this._idx.Plain[blockNum];

            endBlockPos = this._idx.Index[blockNum + 1];
            // Entry blockNum + 1 marks where this block ends, so it must not be below the start.
            // This read is in range because the index has totalBlocks + 1 entries and blockNum is
            // below totalBlocks.
            if (endBlockPos < startBlockPos)
            {
                retBA = new Byte[0];
                return false;
            }

            // Index entries count in units of 1 << Align bytes. With Align 2, entry 100 starts at
            // byte 400.
            UInt64 dataStart = ((UInt64)startBlockPos) << this._hdr.Align;
            UInt64 blockLength;
            // A plain block's length, like a compressed block's, is the difference of the two
            // entries shifted by Align just like its start.
            if (plain)
            {
                blockLength = ((UInt64)(endBlockPos - startBlockPos)) << this._hdr.Align;
            }
            else
            {
                blockLength = ((UInt64)(endBlockPos - startBlockPos)) << this._hdr.Align;
            }

            FileStream curFs = new FileStream(this._csoFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            UInt64 fileLength = (UInt64)curFs.Length;
            // The Int32 limit is needed because the buffer and Read below take Int32 lengths. The
            // other two tests keep the range inside the file, and the subtraction runs only after
            // dataStart <= fileLength is confirmed.
            if (blockLength > (UInt64)Int32.MaxValue || dataStart > fileLength || blockLength > fileLength - dataStart)
            {
                curFs.Close();
                retBA = new Byte[0];
                return false;
            }

            // create array wiith length of block size
            Byte[] curBlockBuffer = new Byte[blockLength];
            curFs.Seek((Int64)dataStart, SeekOrigin.Begin);

            Int32 bytesRead = curFs.Read(curBlockBuffer, 0, (Int32)(blockLength));
            if (bytesRead != (Int32)blockLength) // fehler
            {
                curFs.Close();
                retBA = new Byte[0];
                return false;
            }
            curFs.Close();
            
            if (plain) // check if it a plain-block 
            {
                retBA = new Byte[curBlockBuffer.Length];
                Array.Copy(curBlockBuffer, retBA, curBlockBuffer.Length);
            }
            else // not plain, then unzip the block 
            {
                MemoryStream msIn = new MemoryStream(curBlockBuffer, 0, curBlockBuffer.Length);
                Ionic.Zlib.DeflateStream diStream = new Ionic.Zlib.DeflateStream(msIn, Ionic.Zlib.CompressionMode.Decompress);
                // Decompressed output is capped at 4096 bytes, and anything beyond that is
                // dropped. The callers here use at most 2048 bytes of a block.
                Byte[] outBuffer = new Byte[4096];
                Int32 tLength = ReadAllBytesFromStream(diStream, outBuffer);
                MemoryStream ms = new MemoryStream(outBuffer, 0, tLength);
                retBA = ms.ToArray();
            }
            return true;
        }

        // ==================================================================
        // ================== reading data from stream ======================
        public static Int32 ReadAllBytesFromStream(Stream stream, Byte[] buffer)
        {
            Int32 index = 0;
            while (index < buffer.Length)
            {
                // Reads in pieces of at most 100 bytes until the buffer is full or the stream
                // returns 0. A short read is not treated as an error.
                Int32 read = stream.Read(buffer, index, Math.Min(100, buffer.Length - index));
                if (read == 0)
                {
                    break;
                }

                index += read;
            }
            return index;
        }
    }
}

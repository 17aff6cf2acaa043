using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DiscUtils.Iso9660;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pspHBSortTool.Tests
{
    /// <summary>
    /// A memory stick built in a temp folder, and a Form_Main pointed at it the way the drive
    /// combo does it.
    /// </summary>
    internal class TestStick : IDisposable
    {
        public static readonly string IniPath = Path.Combine(Application.StartupPath, "pspHBSortTool.ini");
        public static readonly DateTime OldDate = new DateTime(2020, 1, 1, 12, 0, 0);

        public string Root;
        public Form_Main Form;

        public TestStick()
        {
            this.Root = Path.Combine(Path.GetTempPath(), "stick" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(this.Root);
        }

        /// <summary>
        /// ISO/ with an .iso and a .cso and an empty CAT_RPG; PSP/GAME/ with a homebrew folder, a
        /// split pair, a folder without eboot.pbp, and CAT_RPG holding one homebrew. Folder items
        /// are dated a minute apart, HOMEBREW newest.
        /// </summary>
        public TestStick Build()
        {
            this.Iso("ISO/GAME.iso", "Iso Game");
            this.File("ISO/CSOGAME.cso", Cso(RawImage(Png(Color.Blue), Sfo("Cso Game", "ULES00002", "2.00")), 16, 0));
            Directory.CreateDirectory(this.Root + "ISO/CAT_RPG");
            this.Homebrew("PSP/GAME/HOMEBREW", "Homebrew", 0);
            this.Homebrew("PSP/GAME/SPLIT%", "Split", 1);
            this.Homebrew("PSP/GAME/SPLIT", "Split Twin", 1);
            Directory.CreateDirectory(this.Root + "PSP/GAME/NO_EBOOT_FOLDER_WITH_A_NAME_LONGER_THAN_40");
            Directory.SetLastWriteTime(this.Root + "PSP/GAME/NO_EBOOT_FOLDER_WITH_A_NAME_LONGER_THAN_40", OldDate.AddMinutes(-2));
            this.Homebrew("PSP/GAME/CAT_RPG/RPG", "Rpg", 3);
            return this;
        }

        public void File(string path, byte[] data)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(this.Root + path));
            System.IO.File.WriteAllBytes(this.Root + path, data);
        }

        public void Iso(string path, string title)
        {
            CDBuilder cdb = new CDBuilder();
            cdb.AddFile("PSP_GAME\\ICON0.PNG", Png(Color.Red));
            cdb.AddFile("PSP_GAME\\PARAM.SFO", Sfo(title, "ULUS10001", "1.50"));
            Directory.CreateDirectory(Path.GetDirectoryName(this.Root + path));
            cdb.Build(this.Root + path);
        }

        /// <summary>A folder with an eboot.pbp, dated minutesOld minutes before OldDate.</summary>
        public void Homebrew(string path, string title, int minutesOld)
        {
            this.File(path + "/eboot.pbp", Pbp(Sfo(title, "UCJS10041", "3.71"), Png(Color.Green), Png(Color.Yellow)));
            Directory.SetLastWriteTime(this.Root + path, OldDate.AddMinutes(-minutesOld));
        }

        public Form_Main Open()
        {
            this.Form = new Form_Main();
            this.Form.Show();
            ComboBox cboDrive = this.Field<ComboBox>("cboDrive");
            cboDrive.Items.Add(this.Root);
            cboDrive.SelectedItem = this.Root;
            return this.Form;
        }

        public T Field<T>(string name)
        {
            return (T)typeof(Form_Main).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.Form);
        }

        public object Call(string method, params object[] args)
        {
            return typeof(Form_Main).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.Form, args);
        }

        /// <summary>Runs a control's event handler as a click on it does.</summary>
        public void Click(string handler)
        {
            this.Call(handler, this.Form, EventArgs.Empty);
        }

        public ListView Grid
        {
            get { return this.Field<ListView>("lvISO"); }
        }

        /// <summary>The filenames of the grid's rows, top to bottom.</summary>
        public List<string> Names()
        {
            List<string> names = new List<string>();
            foreach (ListViewItem lvi in this.Grid.Items)
            {
                names.Add(lvi.SubItems[1].Text);
            }
            return names;
        }

        public ListViewItem Row(string name)
        {
            foreach (ListViewItem lvi in this.Grid.Items)
            {
                if (lvi.SubItems[1].Text == name)
                {
                    return lvi;
                }
            }
            return null;
        }

        public void Select(string name)
        {
            this.Row(name).Selected = true;
        }

        /// <summary>
        /// Runs the action while a timer answers each modal window it opens with the next answer
        /// in turn, and closes any window past the answers; returns the captions of all of them.
        /// </summary>
        public static List<string> Answering(Action action, params Action<Form>[] answers)
        {
            List<string> captions = new List<string>();
            List<Form> seen = new List<Form>();
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Modal && f.Visible && !seen.Contains(f))
                    {
                        seen.Add(f);
                        captions.Add(f.Text);
                        if (captions.Count <= answers.Length)
                        {
                            answers[captions.Count - 1](f);
                        }
                        else
                        {
                            f.Close();
                        }
                        return;
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return captions;
        }

        /// <summary>An answer that presses the window's button with this text or name.</summary>
        public static Action<Form> Press(string button)
        {
            return delegate(Form f) { FindButton(f, button).PerformClick(); };
        }

        private static Button FindButton(Control parent, string button)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button && (c.Text.Replace("&", "") == button || c.Name == button))
                {
                    return (Button)c;
                }
                Button b = FindButton(c, button);
                if (b != null)
                {
                    return b;
                }
            }
            return null;
        }

        public static T Control<T>(Form f, string name) where T : Control
        {
            return (T)f.Controls.Find(name, true)[0];
        }

        public void Dispose()
        {
            if (this.Form != null)
            {
                this.Form.Dispose();
            }
            foreach (string file in Directory.GetFiles(this.Root, "*", SearchOption.AllDirectories))
            {
                System.IO.File.SetAttributes(file, FileAttributes.Normal);
            }
            Directory.Delete(this.Root, true);
        }

        public static byte[] Png(Color color)
        {
            using (Bitmap bmp = new Bitmap(144, 80))
            using (Graphics g = Graphics.FromImage(bmp))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(color);
                bmp.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// A PARAM.SFO: a 20-byte header, 16-byte index entries, the key table and the value
        /// table, which runs to the end.
        /// </summary>
        public static byte[] Sfo(string title, string discId, string systemVer)
        {
            string[] keys = { "CATEGORY", "DISC_ID", "PARENTAL_LEVEL", "PSP_SYSTEM_VER", "TITLE" };
            byte[][] values = { Encoding.ASCII.GetBytes("MG\0"), Encoding.ASCII.GetBytes(discId + "\0"), BitConverter.GetBytes(1), Encoding.ASCII.GetBytes(systemVer + "\0"), Encoding.ASCII.GetBytes(title + "\0") };
            MemoryStream keyTable = new MemoryStream();
            MemoryStream valueTable = new MemoryStream();
            MemoryStream index = new MemoryStream();
            BinaryWriter w = new BinaryWriter(index);
            for (int i = 0; i < keys.Length; i++)
            {
                w.Write((short)keyTable.Length);
                w.Write((short)0x0204);
                w.Write(values[i].Length);
                w.Write(values[i].Length);
                w.Write((int)valueTable.Length);
                keyTable.Write(Encoding.ASCII.GetBytes(keys[i] + "\0"), 0, keys[i].Length + 1);
                valueTable.Write(values[i], 0, values[i].Length);
            }
            MemoryStream sfo = new MemoryStream();
            BinaryWriter s = new BinaryWriter(sfo);
            s.Write(Encoding.ASCII.GetBytes("\0PSF"));
            s.Write(0x101);
            s.Write(20 + (int)index.Length);
            s.Write(20 + (int)index.Length + (int)keyTable.Length);
            s.Write(keys.Length);
            s.Write(index.ToArray());
            s.Write(keyTable.ToArray());
            s.Write(valueTable.ToArray());
            return sfo.ToArray();
        }

        /// <summary>An eboot.pbp: "\0PBP", a version and eight section offsets, then the sections.</summary>
        public static byte[] Pbp(byte[] sfo, byte[] icon0, byte[] pic1)
        {
            int iIcon0 = 40 + sfo.Length;
            int iIcon1 = iIcon0 + icon0.Length;
            int iSnd0 = iIcon1 + pic1.Length;
            MemoryStream pbp = new MemoryStream();
            BinaryWriter w = new BinaryWriter(pbp);
            w.Write(Encoding.ASCII.GetBytes("\0PBP"));
            w.Write(0x10000);
            foreach (int offset in new int[] { 40, iIcon0, iIcon1, iIcon1, iIcon1, iSnd0, iSnd0, iSnd0 })
            {
                w.Write(offset);
            }
            w.Write(sfo);
            w.Write(icon0);
            w.Write(pic1);
            return pbp.ToArray();
        }

        /// <summary>
        /// A 24-block disc image laid out as on PSP discs: the volume descriptor at block 16, the
        /// path table at 17 with root's subfolders DATA and PSP_GAME, PSP_GAME at 19 listing
        /// ICON0.PNG (block 20) and PARAM.SFO (block 22) without version suffixes.
        /// </summary>
        public static byte[] RawImage(byte[] icon0, byte[] sfo)
        {
            byte[] img = new byte[24 * 2048];
            img[16 * 2048] = 1;
            BitConverter.GetBytes(38).CopyTo(img, 16 * 2048 + 132);
            BitConverter.GetBytes(17).CopyTo(img, 16 * 2048 + 140);
            int p = 17 * 2048;
            img[p] = 1;
            BitConverter.GetBytes(18).CopyTo(img, p + 2);
            img[p + 6] = 1;
            img[p + 10] = 4;
            BitConverter.GetBytes(23).CopyTo(img, p + 12);
            img[p + 16] = 1;
            Encoding.ASCII.GetBytes("DATA").CopyTo(img, p + 18);
            img[p + 22] = 8;
            BitConverter.GetBytes(19).CopyTo(img, p + 24);
            img[p + 28] = 1;
            Encoding.ASCII.GetBytes("PSP_GAME").CopyTo(img, p + 30);
            int d = DirRecord(img, 19 * 2048, "ICON0.PNG", 20, icon0.Length);
            DirRecord(img, d, "PARAM.SFO", 22, sfo.Length);
            icon0.CopyTo(img, 20 * 2048);
            sfo.CopyTo(img, 22 * 2048);
            return img;
        }

        private static int DirRecord(byte[] img, int pos, string name, int block, int size)
        {
            int len = 34 + name.Length - (name.Length % 2);
            img[pos] = (byte)len;
            BitConverter.GetBytes(block).CopyTo(img, pos + 2);
            BitConverter.GetBytes(size).CopyTo(img, pos + 10);
            img[pos + 32] = (byte)name.Length;
            Encoding.ASCII.GetBytes(name).CopyTo(img, pos + 33);
            return pos + len;
        }

        /// <summary>
        /// A CSO of the image: the 24-byte header, the index, then each 2048-byte block deflated,
        /// but for plainBlock, stored as it is with the index's top bit set. The data and each
        /// block start on a multiple of 1 &lt;&lt; align bytes, and the index counts in those units.
        /// </summary>
        public static byte[] Cso(byte[] image, int plainBlock, int align)
        {
            int iBlocks = image.Length / 2048;
            MemoryStream data = new MemoryStream();
            uint[] index = new uint[iBlocks + 1];
            int iStart = (24 + (iBlocks + 1) * 4 + (1 << align) - 1) >> align << align;
            for (int i = 0; i < iBlocks; i++)
            {
                index[i] = (uint)((iStart + data.Length) >> align);
                if (i == plainBlock)
                {
                    index[i] |= 0x80000000;
                    data.Write(image, i * 2048, 2048);
                }
                else
                {
                    using (DeflateStream ds = new DeflateStream(data, CompressionMode.Compress, true))
                    {
                        ds.Write(image, i * 2048, 2048);
                    }
                }
                while (data.Length % (1 << align) != 0)
                {
                    data.WriteByte(0);
                }
            }
            index[iBlocks] = (uint)((iStart + data.Length) >> align);
            MemoryStream cso = new MemoryStream();
            BinaryWriter w = new BinaryWriter(cso);
            w.Write(Encoding.ASCII.GetBytes("CISO"));
            w.Write(24);
            w.Write((long)image.Length);
            w.Write(2048);
            w.Write((byte)1);
            w.Write((byte)align);
            w.Write((short)0);
            foreach (uint u in index)
            {
                w.Write(u);
            }
            w.Write(new byte[iStart - cso.Length]);
            w.Write(data.ToArray());
            return cso.ToArray();
        }
    }
}

/*
 * Keeps a list of named shape entries in memory and reads and writes them as one binary file.
 * Entries are found by comparing the name's bytes in the encoding a call passes; each holds cloned
 * shapes moved to start at 0,0, its user data, a size and an id from a running counter. SaveToFile
 * writes the signature, version, next id and entries in order, and LoadFromFile reads the same
 * layout back, replacing the whole list only when every entry was read.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;

namespace Codeidea.UltraGraphics
{
    /// <summary>
    /// A shape library: shapes kept by name, each entry with its user data and size, in a file
    /// (*.lib). Names are kept as bytes in the encoding that each call names.
    /// </summary>
    public class MyLibrary
    {
        /// <summary>
        /// The file format version this library writes after UpdateToCurrent.
        /// </summary>
        private const int CurrentVersion=1;
        /// <summary>
        /// Written first and checked first on load; a file starting with any other string is not
        /// read.
        /// </summary>
        private const string Signature="Shape library";

        private class MyLibraryEntry
        {
            /// <summary>
            /// The name as encoded bytes; the same text given in another encoding may not match it.
            /// </summary>
            public byte[] Name;
            /// <summary>
            /// Given once from nextId and kept through renames and replacements, unlike the entry's
            /// list index, which shifts when an earlier entry is deleted.
            /// </summary>
            public long Id;
            public MyShape[] Shapes;
            public MyUserData UserData;
            public int Width;
            public int Height;
        }

        private ArrayList entries=new ArrayList();
        /// <summary>
        /// Used only by AppendNewShape; the other name calls take their encoding as an argument.
        /// </summary>
        private string encoding="utf-8";
        /// <summary>
        /// The version SaveToFile writes: the loaded file's version until UpdateToCurrent or Clear
        /// sets it to CurrentVersion.
        /// </summary>
        private int version=CurrentVersion;
        /// <summary>
        /// Saved and loaded with the entries, so ids keep rising across loads and saves instead of
        /// starting again.
        /// </summary>
        private long nextId=1;

        public string Encoding
        {
            get { return encoding; }
            set { encoding=value; }
        }

        public int CombineShapesCount
        {
            get { return entries.Count; }
        }

        public void Clear()
        {
            entries.Clear();
            version=CurrentVersion;
            nextId=1;
        }

        //----Entries----
        private static byte[] GetNameBytes(string name,string encoding)
        {
            // GetEncoding takes an encoding name such as "utf-8" and throws for a name it doesn't
            // know.
            return System.Text.Encoding.GetEncoding(encoding).GetBytes(name);
        }

        private int FindEntry(string name,string encoding)
        {
            // Base64 text is equal exactly when the bytes are, so names match byte for byte: "é"
            // is two bytes in utf-8 but one in a single-byte code page, so the same text under two
            // encodings won't match. With two entries of one name, the first is found.
            string key=Convert.ToBase64String(GetNameBytes(name,encoding));
            for(int i=0;i<entries.Count;i++)
                if(Convert.ToBase64String(((MyLibraryEntry)entries[i]).Name)==key) return i;
            return -1;
        }

        /// <summary>
        /// Fills an entry with copies of the shapes and user data, moved so that the top-left of
        /// the rectangle around the shapes other than link points is at 0,0.
        /// </summary>
        private void SetEntry(MyLibraryEntry entry,MyShape[] shapes,MyUserData userData,int width,int height)
        {
            MyShape[] copies=new MyShape[shapes.Length];
            ArrayList measured=new ArrayList();
            for(int i=0;i<shapes.Length;i++)
            {
                copies[i]=shapes[i].Clone();
                // Link points are cloned and moved with the rest but don't count toward the
                // rectangle.
                if(!(copies[i] is MyLinkPoint)) measured.Add(copies[i]);
            }
            Rectangle area=MyShape.GetShapesRectangle((MyShape[])measured.ToArray(typeof(MyShape)));
            // Example: shapes whose rectangle starts at (40, 30) are moved by (-40, -30); a link
            // point left of or above that corner ends up at a negative position.
            for(int i=0;i<copies.Length;i++)
                copies[i].Move(-area.Left,-area.Top);
            entry.Shapes=copies;
            // Width and height are stored as given, not worked out from the shapes.
            entry.UserData=userData.Clone();
            entry.Width=width;
            entry.Height=height;
        }

        public void AppendNewShape(string name,MyShape[] shapes,MyUserData userData,int width,int height)
        {
            MyLibraryEntry entry=new MyLibraryEntry();
            entry.Name=GetNameBytes(name,encoding);
            // The counter steps on after each id is taken, so ids start at 1 and rise by one per
            // append. The name is not checked against existing entries.
            entry.Id=nextId++;
            SetEntry(entry,shapes,userData,width,height);
            entries.Add(entry);
        }

        public bool ReplaceExistShape(string name,MyShape[] shapes,MyUserData userData,int width,int height,string encoding)
        {
            int index=FindEntry(name,encoding);
            if(index<0) return false;
            // The entry keeps its name and id; only its shapes, user data and size are replaced.
            SetEntry((MyLibraryEntry)entries[index],shapes,userData,width,height);
            return true;
        }

        public bool GetExistShape(string name,ref long index,ref long id,string encoding)
        {
            int found=FindEntry(name,encoding);
            if(found<0) return false;
            // index is the entry's current position in the list, which deletions can change; id
            // stays the same.
            index=found;
            id=((MyLibraryEntry)entries[found]).Id;
            return true;
        }

        public string GetCombineShapeNameById(int index,string encoding)
        {
            // The index is a list position, as GetExistShape gives; the bytes must be decoded in
            // the encoding the name was stored in to read back the same text.
            return System.Text.Encoding.GetEncoding(encoding).GetString(((MyLibraryEntry)entries[index]).Name);
        }

        /// <summary>
        /// Fresh copies of the entry's shapes and user data, and its size; thePoints gets the
        /// positions of its link points, which isWithoutLinkPoints leaves out of the shapes.
        /// </summary>
        public bool GetCombineShape(string name,ref PointF[] thePoints,ref MyShape[] shapes,ref MyUserData userData,ref int width,ref int height,bool isWithoutLinkPoints,string encoding)
        {
            int index=FindEntry(name,encoding);
            if(index<0) return false;
            MyLibraryEntry entry=(MyLibraryEntry)entries[index];
            ArrayList points=new ArrayList();
            ArrayList copies=new ArrayList();
            foreach(MyShape shape in entry.Shapes)
            {
                if(shape is MyLinkPoint) points.Add(shape.ThePoints[0]);
                if(!(shape is MyLinkPoint) || !isWithoutLinkPoints) copies.Add(shape.Clone());
            }
            thePoints=(PointF[])points.ToArray(typeof(PointF));
            shapes=(MyShape[])copies.ToArray(typeof(MyShape));
            userData=entry.UserData.Clone();
            width=entry.Width;
            height=entry.Height;
            return true;
        }

        /// <summary>
        /// A size by size thumbnail of the entry in backColor, its shapes scaled to fit.
        /// </summary>
        public bool GetCombineShapeImage(string name,int size,ref Bitmap bitmap,Color backColor,string encoding)
        {
            int index=FindEntry(name,encoding);
            if(index<0) return false;
            MyLibraryEntry entry=(MyLibraryEntry)entries[index];
            // The caller gets a new bitmap and owns it.
            bitmap=new Bitmap(size,size);
            Graphics g=Graphics.FromImage(bitmap);
            g.Clear(backColor);
            // The larger side is fitted into size - 2 pixels and centred: a 200 by 100 entry at
            // size 66 scales by 0.32 to 64 by 32 and is offset by (1, 17). Max with 1 keeps a zero
            // width or height from dividing by zero.
            float scale=Math.Min((float)(size-2)/Math.Max(entry.Width,1),(float)(size-2)/Math.Max(entry.Height,1));
            g.TranslateTransform((size-entry.Width*scale)/2,(size-entry.Height*scale)/2);
            g.ScaleTransform(scale,scale);
            foreach(MyShape shape in entry.Shapes)
                if(!(shape is MyLinkPoint)) shape.Draw(g);
            g.Dispose();
            return true;
        }

        public bool RenameCombineShapeName(string oldName,string newName,string encoding)
        {
            int index=FindEntry(oldName,encoding);
            // Fails when the old name is absent or the new one is already taken in the same
            // encoding.
            if(index<0 || FindEntry(newName,encoding)>=0) return false;
            ((MyLibraryEntry)entries[index]).Name=GetNameBytes(newName,encoding);
            return true;
        }

        public bool DeleteShape(string name,string encoding)
        {
            int index=FindEntry(name,encoding);
            if(index<0) return false;
            entries.RemoveAt(index);
            return true;
        }

        //----File----
        public void SaveToFile(string path)
        {
            // Layout: the signature string (BinaryWriter prefixes its length), the version as
            // int32, the next id as int64 and the entry count; then, per entry, the name length
            // and bytes, id, width, height, user data, shape count and shapes. LoadFromFile reads
            // in exactly this order.
            BinaryWriter writer=new BinaryWriter(File.Create(path));
            writer.Write(Signature);
            writer.Write(version);
            writer.Write(nextId);
            writer.Write(entries.Count);
            foreach(MyLibraryEntry entry in entries)
            {
                writer.Write(entry.Name.Length);
                writer.Write(entry.Name);
                writer.Write(entry.Id);
                writer.Write(entry.Width);
                writer.Write(entry.Height);
                entry.UserData.Write(writer);
                writer.Write(entry.Shapes.Length);
                foreach(MyShape shape in entry.Shapes)
                    MyShape.WriteShape(writer,shape);
            }
            writer.Close();
        }

        /// <summary>
        /// False, with the library as it was, for a missing file or one that is not a library
        /// file of a version this library reads.
        /// </summary>
        public bool LoadFromFile(string path)
        {
            if(!File.Exists(path)) return false;
            BinaryReader reader=new BinaryReader(File.OpenRead(path));
            try
            {
                // Returning here still runs finally, which closes the file.
                if(reader.ReadString()!=Signature) return false;
                int fileVersion=reader.ReadInt32();
                // Only versions from 1 to CurrentVersion are read.
                if(fileVersion<1 || fileVersion>CurrentVersion) return false;
                long fileNextId=reader.ReadInt64();
                // Entries load into a separate list that replaces the library only after all are
                // read, so a failure part way through leaves it unchanged.
                ArrayList fileEntries=new ArrayList();
                int count=reader.ReadInt32();
                for(int i=0;i<count;i++)
                {
                    MyLibraryEntry entry=new MyLibraryEntry();
                    entry.Name=reader.ReadBytes(reader.ReadInt32());
                    entry.Id=reader.ReadInt64();
                    entry.Width=reader.ReadInt32();
                    entry.Height=reader.ReadInt32();
                    entry.UserData=new MyUserData();
                    entry.UserData.Read(reader);
                    entry.Shapes=new MyShape[reader.ReadInt32()];
                    for(int k=0;k<entry.Shapes.Length;k++)
                        entry.Shapes[k]=MyShape.ReadShape(reader);
                    fileEntries.Add(entry);
                }
                entries=fileEntries;
                version=fileVersion;
                nextId=fileNextId;
                return true;
            }
            catch(Exception)
            {
                // Any read error, such as a file that ends early, becomes false.
                return false;
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// The next save of a library loaded from an older file writes the current version.
        /// </summary>
        public void UpdateToCurrent(string path)
        {
            // Only the version changes; the entries are already in memory, and the next SaveToFile
            // writes CurrentVersion in the header.
            version=CurrentVersion;
        }
    }
}

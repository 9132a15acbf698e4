/*
 * Keeps the pairs in two parallel lists that every method changes together, so one index names the
 * same pair in both. An index out of range throws from the list. Write puts the count, then each
 * name followed by its value. Read clears first, so it replaces the pairs rather than adding to
 * them, and takes them back in the same order.
 */
using System;
using System.Collections;
using System.IO;

namespace Codeidea.UltraGraphics
{
    /// <summary>
    /// The user data of a shape: a list of name and value pairs, kept with the shape in the
    /// library.
    /// </summary>
    public class MyUserData
    {
        private ArrayList names=new ArrayList();
        private ArrayList values=new ArrayList();

        public int GetItemsCount()
        {
            return names.Count;
        }

        public string GetItemName(int index)
        {
            return (string)names[index];
        }

        public string GetItemValue(int index)
        {
            return (string)values[index];
        }

        public void AddItem(string name,string value)
        {
            names.Add(name);
            values.Add(value);
        }

        public void ChangeItem(int index,string name,string value)
        {
            names[index]=name;
            values[index]=value;
        }

        public void DeleteItem(int index)
        {
            names.RemoveAt(index);
            values.RemoveAt(index);
        }

        public void ClearAll()
        {
            names.Clear();
            values.Clear();
        }

        //----Write and Read----
        public void Write(BinaryWriter writer)
        {
            writer.Write(names.Count);
            for(int i=0;i<names.Count;i++)
            {
                writer.Write((string)names[i]);
                writer.Write((string)values[i]);
            }
        }

        public void Read(BinaryReader reader)
        {
            ClearAll();
            int count=reader.ReadInt32();
            for(int i=0;i<count;i++)
            {
                string name=reader.ReadString();
                // The name is read into a local first so it is taken from the stream before the
                // value.
                AddItem(name,reader.ReadString());
            }
        }

        public MyUserData Clone()
        {
            MyUserData userData=new MyUserData();
            // The copy gets its own lists, so later changes on either side stay apart.
            userData.names.AddRange(names);
            userData.values.AddRange(values);
            return userData;
        }
    }
}

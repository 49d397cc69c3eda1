/*
 * Keeps an ordered list of strings on top of CollectionBase, rejecting any element that is not a
 * string through the insert, remove, set and validate hooks. LoadFromFile appends each line of a
 * text file to the list. SaveToFile writes the list out line by line and then empties it, so the
 * collection works as a buffer that is flushed to disk.
 */
using System;
using System.Collections;
using System.IO;

namespace DesktopiCalendar.Kernel
{
	/// <summary>
	/// Class to represent a collection of String objects
	/// </summary>
	public class Strings : CollectionBase
	{
		public string this[int index] 
		{
			get { return (string) List[index]; }
			set { List[index] = value; }
		}

		public int Add(string value)
		{ return List.Add(value); }

		public int IndexOf(string value) 
		{	return List.IndexOf(value);	}

		public void Insert(int index, string value) 
		{	List.Insert(index, value);	}

		public void Remove(string value) 
		{ List.Remove(value); }
		
		public bool Contains(string value) 
		{ return List.Contains(value); }

		protected override void OnInsert(int index, Object value)
		{
			// A null element throws NullReferenceException from GetType before this check can
			// raise ArgumentException.
			if(value.GetType() != Type.GetType("System.String"))
				throw new ArgumentException("value 参数应为 string 类型.", "value");
		}

		protected override void OnRemove(int index, Object value)
		{
			if(value.GetType() != Type.GetType("System.String"))
				throw new ArgumentException("value 参数应为 string 类型.", "value");
		}

		protected override void OnSet(int index, Object oldValue, Object newValue)
		{
			if(newValue.GetType() != Type.GetType("System.String"))
				throw new ArgumentException("value 参数应为 string 类型.", "newValue");
		}

		protected override void OnValidate(Object value)
		{
			if(value.GetType() != Type.GetType("System.String"))
				throw new ArgumentException("value 参数应为 string 类型.");
		}

		public void LoadFromFile(string filename)
		{
			try
			{
				using(StreamReader sr = new StreamReader(filename))
				{
					string str;
					while((str=sr.ReadLine())!=null)
					{
						this.Add(str);
					}
				}
			}
			catch(Exception e){throw e;}
		}

		public void SaveToFile(string filename,bool overwrite)
		{
			StreamWriter sw = null;
			try
			{
                // OR-ing OpenOrCreate into Truncate or Append leaves the chosen mode's value
                // unchanged, so overwrite true truncates the file and false appends to its end.
                sw = new StreamWriter(File.Open(filename, FileMode.OpenOrCreate | (overwrite ?  FileMode.Truncate : FileMode.Append), FileAccess.Write));
				for (int i = 0; i<Count; i++) sw.WriteLine(this[i]);
			}
			catch(Exception e){throw e;}
			finally
            {
                if (sw!=null)
                {
                    sw.Dispose();
                    sw.Close();
                }
                // This runs even when writing fails, so the list is emptied after every save
                // attempt. SysLog's repeated appends depend on this so that earlier lines are not
                // written again.
                this.Clear();
            }
		}
	}
}

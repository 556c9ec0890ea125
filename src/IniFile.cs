using System;
using System.Collections;
using System.IO;

namespace DRADEREX.File
{
	/// <summary>
	/// Holds the whole file as lines in memory. Changes only reach the file when writeFile is
	/// called.
	/// </summary>
	public class IniFile
	{
		private string file = "";
		private int cix = 0;
		private bool fileOpError = false;
		private string paramValue = "";
		private StreamReader sr = null; 
		private ArrayList fileLines = new ArrayList();

		private int startReplaceIx = 0;
		private int finishReplaceIx = 0;

		/* Objects Used
		 * 1. StreamReader - used and open to read file
		 * 2. ArrayList - good for reading lines in a file
		 */
	
		// error Return Values
		// RC (return code) values
		private int RC = 0;
		//0 - success
		//1 - FileNotFound  

		/*
		* Constructor for the IniFile Class - takes a parameter of an Ini file name
		* @param filename name of the file to be read
		*/
		public IniFile(string filename)
		{
			//store the file name for later
			file = filename;

			//check if the Ini file exists return if it doesn't and set a fileOpError flag
			if (!System.IO.File.Exists(file)) 
			{
				// When the file is missing, fileLines stays empty and every read returns a default
				// value.
				fileOpError = true;
				return;
			}
			//else it's open the file 
			sr = System.IO.File.OpenText(file);

			//read the contents of the file into the ArrayList
			readFileIntoArray();

			//close the file
			sr.Close();

		}// Constructor IniFile(string filename)

		/** Method will read the Ini parameter that matches the parameter supplied to the method.
		 * @param param the name of the parameter to read
		 * @return String containg the value of the paremeter
	     */
		public string readParameter(string param) 
		{			
			int idx = 0;
			// cix stays -1 when no line matches, so setParameter on an unknown key adds it as
			// the last line of the file.
			cix = -1;
			if (!fileOpError) 
			{
				char[] delimChar = null;
				string conststr = "=";
				string[] tokens = null;
				IEnumerator myEnumerator = fileLines.GetEnumerator();

				delimChar = conststr.ToCharArray();
				paramValue ="";
				while (myEnumerator.MoveNext()) 
				{
					tokens = myEnumerator.Current.ToString().Split(delimChar, 2);
					
					// Split breaks at the first '=' only, so tokens[1] holds the whole value.
					// With several matching lines the last one wins for both value and cix.
					if ((tokens.Length > 1)&&(tokens[0] == param)) 
					{
						cix = idx;
						paramValue = tokens[1];
					}// end of if parameter matches
					idx++;
					
				}// end of while loop

			}// end of if fileOpError
			else 
			{
				// When the file was missing, callers get the literal value ERROR! rather than an
				// empty string.
				paramValue = "ERROR!";
			}
			return paramValue;
		}// readParameter							

		/** Method will set the Ini parameter that matches the parameter supplied to the method.
		 * @param param the name of the parameter to set
		 * @param value the value to change the paramater to
	     */
		public void setParameter(string param,string value) 
		{
			//readParameter calls readParamter method ensuring cix is up to date
			readParameter(param);
			string paramvalue = param + "=" + value;
			if (cix < 0) 
			{
				fileLines.Add(paramvalue);
				return;
			}
			fileLines.RemoveAt(cix);
			fileLines.Insert(cix,paramvalue);
		}// end of setParameter method

		/**
		 * Method Reads an Ini file into an ArrayList so it can be manipulated
		 */
		private void readFileIntoArray() 
		{
			int idx = 0;
			string sr_string = "";
			
			while ((sr_string = sr.ReadLine()) != null) 
			{
				fileLines.Add(sr_string);
				sr_string = "";
				idx++;
			}

			fileLines.TrimToSize();

		}// end of readFileIntoArray 
		
		/**
		 * Method Writes the fileLines ArrayList back to the Ini file with the new values 
		 */
		public void writeFile() 
		{
			//a backup file is written before the ini file is replaced
			string backupfile = file + ".bak";
			// Any earlier backup is deleted first, because File.Copy throws when the target
			// already exists.
			if (System.IO.File.Exists(backupfile)) 
			{
				System.IO.File.Delete(backupfile);
			}
			try 
			{
				// The copy must finish before the file is deleted, so the previous contents
				// survive if the write fails.
				System.IO.File.Copy(file,backupfile);
				System.IO.File.Delete(file);

				using StreamWriter sw = System.IO.File.CreateText(file);

				IEnumerator myEnumerator = fileLines.GetEnumerator();
				while (myEnumerator.MoveNext()) 
				{
					sw.WriteLine(myEnumerator.Current.ToString());
				}//end of while                                                           
				sw.Close();
			}//end of try write 
			catch(FileNotFoundException fe)
			{
				RC = 1;
				string strerror = fe.Message;
			}//end of catch FileNotFound Ex
		}// end of writeFile

		/*Method returns an ArrayList containg all array elements between [+listName] and [listName+]
		* @param listName the name of the list
		* @return List as per description
		*/
		public ArrayList ReadList(string listName) 
		{
			int idx = 0;
			startReplaceIx = 0;
			finishReplaceIx = 0;
			
			bool enumeratorStart = false;
			string startStr = "[+"+listName+"]";
			string finishStr = "["+listName+"+]";
			string line = "";
			ArrayList returnArray = new ArrayList();
			
			if (!fileOpError) 
			{
				IEnumerator myEnumerator = fileLines.GetEnumerator();
				try 
				{
					while (myEnumerator.MoveNext()) 
					{
						
						line = myEnumerator.Current.ToString();

						// The finish check runs before the start check, so a marker line is never
						// copied into the list. With the start marker on line 3 and the finish on
						// line 7, the list holds lines 4 to 6, and startReplaceIx is 4 and
						// finishReplaceIx is 7.
						if (line.Equals(finishStr)) 
						{
							enumeratorStart = false;
							finishReplaceIx = idx;
						}//end of checkFinish
						if (enumeratorStart) 
						{
							finishReplaceIx++;
							returnArray.Add(line);
							// Clearing line stops a list entry that equals the start marker from
							// restarting the list.
							line = "";
						}//end of if enumerator
						if(line.Equals(startStr)) 
						{     
							enumeratorStart = true;
							startReplaceIx = idx + 1;
							// finishReplaceIx counts on from here, so without a finish marker the list
							// runs to the end of the file.
							finishReplaceIx = startReplaceIx;
						}//end of check start

						idx++;
					}//end of while                                                           
					
				}//end of try 
				catch (System.InvalidOperationException invalidOpEx) 
				{
					string strError = invalidOpEx.Message;
				}//enf of catch (InvalidOperationException invalidOpEx) 
			
			}//end if not fileOpError

			return returnArray;
		}// end of ReadList

		/**Method to Write a List to the Ini file
		* @param listName name of the List to set
		* @param arrayList ArrayList that contains the actual list
		*/
		public void SetList(string listName , ArrayList arrayList) 
		{
			ArrayList lstArr = new ArrayList();
			lstArr = ReadList(listName);//this will take all lines between [+listName] and [listName+]
			lstArr.TrimToSize();
			// The count is finishReplaceIx minus startReplaceIx, so both markers stay in place and
			// only the old entries are replaced. If the list is not found, startReplaceIx stays 0
			// and the list is added with both markers at the end of the file.
			if (startReplaceIx == 0) 
			{
				fileLines.Add("[+"+listName+"]");
				fileLines.AddRange(arrayList);
				fileLines.Add("["+listName+"+]");
				return;
			}
			fileLines.RemoveRange(startReplaceIx,(finishReplaceIx-startReplaceIx));//removes the lines between the indexes
			
			//adds the string array to the list retured from readList which contains the list
			fileLines.InsertRange(startReplaceIx, arrayList);
			
		}// end of SetList
	}


}

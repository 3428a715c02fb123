/*
 * Keeps a line-based key=value save file, SaveFile.txt, in the working directory. Start first
 * ensures the file exists and has at least one line, writing defaults through BrandNew otherwise,
 * then reads it with LoadFile, which identifies each line by its position. SaveFile and BrandNew
 * overwrite the whole file with the same fourteen keys in the same order, and that order is what
 * LoadFile relies on.
 */
using UnityEngine;
using System.IO;//needed for reading and writing

[System.Serializable]
public class FileIO : MonoBehaviour {

	/// <summary>
	/// A relative path, so it resolves against the process working directory.
	/// </summary>
	string filePath;
	// Use this for initialization
	public FileIO()
	{
		filePath = "SaveFile.txt";
	}

	public virtual void Start(){
		// CheckNew must run first, so that LoadFile finds a file.
		CheckNew();
		LoadFile();
	}
	
	public virtual void CheckNew()
	{

		 //reading new file
		 try
		 {
			if (!File.Exists(filePath))
			{
				BrandNew();
				return;
			}
			
		 	StreamReader theReader = new StreamReader(filePath);
		 	using (theReader)
		 	{//as long as it's not empty
				string line;
		 		line = theReader.ReadLine();
		 		theReader.Close();

                // ReadLine returns null only for an empty file, so a zero-length file is replaced
                // with defaults, while a file whose first line is blank is kept.
                if (line == null)
                    BrandNew();
		 	}	
		 }
		 catch (System.Exception e)
		 {
		 	// Read errors are only logged; Start still goes on to LoadFile.
		 	Debug.Log("The file could not be read from CHECKNEW: ");
		 	Debug.Log(e.Message);
		 }//something went wrong with read out
	}
	
	public virtual void BrandNew()
	{
		//setting up the first write-out if there's no file found
		StreamWriter theWriter = new StreamWriter(filePath);
		using (theWriter)
		{
			
			theWriter.Write("LastSave=");
			// DateTime.Now is written in the current culture's format.
			theWriter.WriteLine(System.DateTime.Now);
			theWriter.WriteLine("RedGoo=0");
			theWriter.WriteLine("BlueGoo=0");
			theWriter.WriteLine("WhiteGoo=0");
			theWriter.WriteLine("ActiveOut=0");
			theWriter.WriteLine("Level=0");
			theWriter.WriteLine("Checkpoint=0");
			theWriter.WriteLine("Map1=0");
			theWriter.WriteLine("Map2=0");
			theWriter.WriteLine("Map3=0");
			// Settings default to 1, while progress values default to 0.
			theWriter.WriteLine("Control=1");
			theWriter.WriteLine("Vibration=1");
			theWriter.WriteLine("Sound=1");
			theWriter.WriteLine("Music=1");
			
			theWriter.Close();
		}
		
	}
	
	
	
	//for loading the progress from the file into the actual playable state
	public virtual void LoadFile()
	{
		try		{
		
			StreamReader theReader = new StreamReader(filePath);		
			using (theReader)		
			{			
				string line;
				// x is the zero-based line index; case n matches the nth key written by BrandNew
				// and SaveFile, so the writers and these cases must keep the same order.
				int x = 0;
				while((line = theReader.ReadLine()) != null){

					switch(x){
					case 0: //LASTSAVE=
						break;
						
					case 1: //RedGoo=
						break;
					case 2: //Blue Goo=
						break;
						
					case 3: //White Goo=
						break;
						
					case 4: //ActiveOut=0
						break;
						
					case 5: //LEVEL=
						break;
						
					case 6: //Checkpoint=0:
						break;
						
					case 7: //Map1=
						break;
						
					case 8: //Map2=
						break;
						
					case 9: //Map3=
						break;
					
					case 10: //Control=
						break;
						
					case 11: //Vibration=
						break;
						
					case 12: //Sound=
						break;
					case 13: //Music
						break;
						
					};//close the switch
					// Lines beyond index 13 match no case and are skipped.
					x++;//move onto the top next
					
				}
				theReader.Close();
		}
	}
		catch (System.Exception e)		{
			Debug.Log("The file could not be read from LOADFILE: ");
			Debug.Log(e.Message);
		}
	}
	
	
	public virtual void SaveFile()	{
		
		
		// Unlike the readers, this writer has no try/catch, so an I/O exception reaches the
		// caller.
		StreamWriter theWriter = new StreamWriter(filePath);		
		using (theWriter){			
			
			theWriter.Write("LastSave=");
			theWriter.WriteLine(System.DateTime.Now);
			theWriter.Write("RedGoo=");
			theWriter.WriteLine(System.DateTime.Now);
			theWriter.Write("BlueGoo=");
			theWriter.WriteLine(System.DateTime.Now);
			theWriter.Write("WhiteGoo=");
			theWriter.WriteLine(System.DateTime.Now);
			theWriter.Write("ActiveOut=");
			theWriter.WriteLine(System.DateTime.Now);
			theWriter.Write("Level=");
			theWriter.WriteLine(System.DateTime.Now);
			theWriter.Write("Checkpoint=");
			theWriter.WriteLine(System.DateTime.Now);
			theWriter.Write("Map1=");
			theWriter.WriteLine(System.DateTime.Now);
			theWriter.Write("Map2=");
			theWriter.WriteLine(System.DateTime.Now);
			theWriter.Write("Map3=");
			theWriter.WriteLine(System.DateTime.Now);
			theWriter.Write("Control=");
			theWriter.WriteLine(System.DateTime.Now);
			theWriter.Write("Vibration=");
			theWriter.WriteLine(System.DateTime.Now);
			theWriter.Write("Sound=");
			theWriter.WriteLine(System.DateTime.Now);
			theWriter.Write("Music=");
			theWriter.WriteLine(System.DateTime.Now);
			
			theWriter.Close();
		}
		
	}

    public virtual void Main()
    {
    }
}

/*
 * Keeps a named list of typed flags (bool, float, int, text or Vector3) in memory and saves it as
 * a DES-encrypted, Base64-encoded XML document at persistentDataPath/SoftName/name.sav. A save
 * either starts empty or is loaded in the constructor, which decrypts and parses the file into the
 * same list. Flags must be created with addFlag before setFlag or the getValueAs methods can use
 * them. Each lookup matches the exact name through getFlag, which signals a miss by returning a
 * flag named NOTFOUND, so that name is reserved. Nothing reaches disk until write is called, and
 * write replaces the whole file.
 */
using UnityEngine; // i am using it for Vector3,Application.presistantdatapath and debuging only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Xml.Linq;


public class SaveFile
{
    /// <summary>
    /// The numeric values are what write stores as the type tag, so renumbering or reordering
    /// members would misread existing saves.
    /// </summary>
    public enum FlagType
    {
        boolean = 0,
        vector = 1,
        floatingPoint = 2,
        integer = 3,
        text = 4
    }

    //struct Flag that store type, name and value for every flag.
    public struct Flag
    {
        public string flagName;
        public FlagType type;

        public float x;
        public float y;
        public float z;

        public bool swich;

        public float val;

        public string text;

        public int intVal;

        /// <summary>
        /// Every field is zeroed and intVal is set to -666; the rest of the class reads or writes
        /// only the field that matches type.
        /// </summary>
        public Flag(string _flagName, FlagType _type) { flagName = _flagName; type = _type; 
            x = 0; y = 0; z = 0; swich = false; val = 0; text = string.Empty; intVal = -666; }
       //set initial values.
       
    }
	#region variables 



    /// <summary>
    /// When true, write logs an overwritten save and the final path.
    /// </summary>
    private bool debug = false;

    private string _name;

    /// <summary>
    /// Serves as both the DES key and the IV in Encrypt and Decrypt; DES needs exactly eight bytes,
    /// and a file written with one key cannot be decrypted with another.
    /// </summary>
    private byte[] bytes = Encoding.ASCII.GetBytes("CHANGEME"); //key that is used for encryption,can be only eight characters long

    /// <summary>
    /// Default subfolder under persistentDataPath; the three-argument constructor replaces it
    /// before loading.
    /// </summary>
    private string _softName = "Towers Of Lumnia";

    //minor flags.
    private List<Flag> flags = new List<Flag>();

   
    #endregion variables


    #region Constructors

    /// <summary>
    /// With isNew false the file must already exist under SoftName, or loadFromFile throws and no
    /// object is created. With isNew true the list starts empty even if a file exists, and a later
    /// write replaces that file.
    /// </summary>
    public SaveFile(string name, bool isNew)
    {
        if (!isNew)
            loadFromFile(name);

        _name = name;
        
    }

    public SaveFile(string name, string dirName, bool isNew)
    {
        // Set first so that loadFromFile searches the given folder and not the default one.
        SoftName = dirName;

        if (!isNew)
            loadFromFile(name);

        _name = name;

    }

    #endregion Constructors

    #region properties

    public string SoftName
    {
        get { return _softName; }
        set { _softName = value; }
    }

    public string name
    {
        get{return _name;}
        set{_name =value;}
    }


    #endregion properties

    #region functions
    //adding functions
    public void addFlag(string name, Vector3 val)
    {
        // Throws on the reserved name or on a name already present, so addFlag never creates two
        // flags with the same name.
        checkFlag(name);
        Flag p = new Flag(name, FlagType.vector);

        p.x = val.x;
        p.y = val.y;
        p.z = val.z;

        flags.Add(p);
    }

    public void addFlag(string name, float val)
    {
        checkFlag(name);
        Flag p = new Flag(name, FlagType.floatingPoint);

        p.val = val;

        flags.Add(p);
    }

    public void addFlag(string name, bool val)
    {
        checkFlag(name);
        Flag p = new Flag(name, FlagType.boolean);

        p.swich = val;

        flags.Add(p);
    }

    public void addFlag(string name, string text)
    {
        checkFlag(name);
        Flag p = new Flag(name, FlagType.text);

        p.text = text;

        flags.Add(p);
    }

    public void addFlag(string name, int val)
    {
        checkFlag(name);
        Flag p = new Flag(name, FlagType.integer);

        p.intVal = val;

        flags.Add(p);
    }

    /// <summary>
    /// Write this save file to disk. This will overwrite any previous file with the same name!
    /// </summary>
    public void write()
    {
        //here we write all the information to a string and then encrypt it.
        string output = "<data>\r\n";
        // Flags are written in list order; setFlag moves a changed flag to the end, so the file's
        // order follows the order of last change.
        for (int i = 0; i < flags.Count; i++)
        {
            Flag current = flags[i];

            output += "    <flag>\r\n";

            

            output += "        <name>" + current.flagName + "</name>\r\n";

            // The enum's numeric value is stored, and loadFromFile casts it back.
            output += "        <type>" + ((int)current.type) + "</type>\r\n";


            switch (current.type)
            {
                case FlagType.boolean:
                    // bool formats as True or False, which bool.Parse accepts on load.
                    output += "        <value>" + current.swich + "</value>\r\n";
                    break;

                case FlagType.floatingPoint:
                    output += "        <value>" + current.val.ToString() + "</value>\r\n";
                    break;

                case FlagType.vector:
                    output += "        <value><x>" + current.x + "</x><y>" + current.y + "</y><z>" +
                        current.z + "</z></value>\r\n";
                    break;

                case FlagType.text:
                    // Text is escaped so characters such as < and & survive the XML parse in
                    // loadFromFile, where XElement.Value unescapes them again.
                    output += "        <value>" + System.Security.SecurityElement.Escape(current.text) + "</value>\r\n";
                    break;

                case FlagType.integer:
                    // The tab indent differs from the other cases, but whitespace between elements
                    // does not affect parsing.
                    output += "\t\t\t<value>" + current.intVal + "</value>\r\n";
                    break;
            }


            output += "    </flag>\r\n";

        }
        output += "</data>";
        // The whole document is encrypted in one piece and stored as Base64 text.
        output = Encrypt(output);

        // An existing save with the same name is deleted first, and a missing folder is created
        // before writing.
        if (Directory.Exists(Application.persistentDataPath + "/" + SoftName))
        {
            if (File.Exists(Application.persistentDataPath + "/" + SoftName + "/" + name + ".sav"))
            {
                File.Delete(Application.persistentDataPath + "/" + SoftName + "/" + name + ".sav");
                if(debug)
                    Debug.Log("Old save file was overwritten(" + name + ").");
            }
        }
        else
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/" + SoftName);
        }


        StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/" + SoftName + "/" + name + ".sav");
        sw.Write(output);
        sw.Flush(); // Keep from losing data buffered (may not be necessary).
        sw.Close();//Closes the file
        if (debug)
            Debug.Log("Written to: " + Application.persistentDataPath + "/" + SoftName + "/" + name + ".sav");
    }


    //load data from file
    private void loadFromFile(string fName)
    {

        // Throws before reading if the file is absent, so code creating a new save must pass isNew
        // true.
        if (!File.Exists(Application.persistentDataPath + "/" + SoftName + "/" + fName + ".sav"))
        {
            throw new System.Exception("Save dose not exist!");
        }

        TextReader tr = new StreamReader(Application.persistentDataPath + "/" + SoftName + "/" + fName + ".sav");//read file from disk.
        string Data = tr.ReadToEnd();
        tr.Close();//close stream form file
        // Decrypt also undoes the Base64 step; a file written with another key or edited by hand
        // fails here or in XDocument.Parse.
        Data = Decrypt(Data);//decrypt information

        //parse the string to xml structure
        XDocument doc = XDocument.Parse(Data);
        //go through flag elements
        IEnumerable<XElement> flags = doc.Descendants("flag");

        foreach (XElement flag in flags)
        {
            //read name and type

            string name = flag.Element("name").Value;
            // A type number outside the enum still casts; such a flag matches no case below and
            // keeps its constructor defaults.
            int type = int.Parse(flag.Element("type").Value);

            //then determine the type of flag you are reading.
            Flag newFlag = new Flag(name, (FlagType)type);
            

            switch (newFlag.type)
            {
                case FlagType.boolean:
                    newFlag.swich = bool.Parse(flag.Element("value").Value);
                    break;

                case FlagType.floatingPoint:
                    newFlag.val = float.Parse(flag.Element("value").Value);
                    break;

                case FlagType.vector:
                    newFlag.x = float.Parse(flag.Element("value").Element("x").Value);
                    newFlag.y = float.Parse(flag.Element("value").Element("y").Value);
                    newFlag.z = float.Parse(flag.Element("value").Element("z").Value);
                    break;

                case FlagType.text:
                    newFlag.text = flag.Element("value").Value;
                    break;

                case FlagType.integer:
                    newFlag.intVal = int.Parse(flag.Element("value").Value);
                    break;
            }

            // Loaded flags are appended without the duplicate check that addFlag applies.
            this.flags.Add(newFlag);

        }


    }

    ///getting data functions
    public bool getValueAsBoolean(string name)
    {
        // getFlag runs twice here, once to test for the NOTFOUND sentinel and once to fetch the
        // flag that is returned.
        if (getFlag(name).flagName == "NOTFOUND")
        {
            throw new System.Exception("Flag not found, use addFLag");
        }
        else
        {
            Flag returnF = getFlag(name);

            // A flag can only be read through the getter for its stored type; e.g. an int flag
            // read with getValueAsFloat throws instead of converting.
            if (returnF.type != FlagType.boolean)
            {
                throw new System.Exception("Wrong flag type");
            }

            return returnF.swich;
        }
    }

    public float getValueAsFloat(string name)
    {
        if (getFlag(name).flagName == "NOTFOUND")
        {
            throw new System.Exception("Flag not found, use addFLag");
        }
        else
        {
            Flag returnF = getFlag(name);

            if (returnF.type != FlagType.floatingPoint)
            {
                throw new System.Exception("Wrong flag type");
            }

            return returnF.val;
        }
    }

    public int getValueAsInt(string name)
    {
        if (getFlag(name).flagName == "NOTFOUND")
        {
            throw new System.Exception("Flag not found, use addFLag");
        }
        else
        {
            Flag returnF = getFlag(name);

            if (returnF.type != FlagType.integer)
            {
                throw new System.Exception("Wrong flag type (type is" + returnF.type + ")");
            }

            return returnF.intVal;
        }
    }

    public string getValueAsText(string name)
    {
        if (getFlag(name).flagName == "NOTFOUND")
        {
            throw new System.Exception("Flag not found \""+name+"\", use addFLag");
        }
        else
        {
            Flag returnF = getFlag(name);

            if (returnF.type != FlagType.text)
            {
                throw new System.Exception("Wrong flag type");
            }

            return returnF.text;
        }
    }

    public Vector3 getValueAsVector3(string name)
    {
        if (getFlag(name).flagName == "NOTFOUND")
        {
            throw new System.Exception("Flag not found, use addFLag");
        }
        else
        {
            Flag returnF = getFlag(name);

            if (returnF.type != FlagType.vector)
            {
                throw new System.Exception("Wrong flag type");
            }

            return new Vector3(returnF.x, returnF.y, returnF.z);
        }
    }

    //set functions
	public void setFlag(string name, Vector3 val)
    {
        // Unlike the getters, a missing name puts every stored name into the message, each one
        // preceded by a comma.
        if (getFlag(name).flagName == "NOTFOUND")
        {
            string currentFlags=string.Empty;
            for (int i = 0; i < flags.Count; i++)
            {
                currentFlags += ","+flags[i].flagName;
            }
            throw new System.Exception("Flag not found, current flags are: "+currentFlags+", use addFLag");
        }
        else
        {
            int index = getFlagIndex(name);
            


            // Flag is a struct, so flags[index] returns a copy; the entry is rebuilt and swapped
            // in instead of being edited in place.
            Flag p = new Flag(name, FlagType.vector);

            // The type check runs before anything is removed, so a call with the wrong type leaves
            // the list unchanged.
            if (flags[index].type != FlagType.vector)
            {
                throw new System.Exception("Wrong flag type");
            }

            p.x = val.x;
            p.y = val.y;
            p.z = val.z;
            // Removing and re-adding moves the flag to the end of the list while the other flags
            // keep their relative order.
            flags.RemoveAt(index);
            flags.Add(p);
        }
    }

	public void setFlag(string name, float val)
    {
        if (getFlag(name).flagName == "NOTFOUND")
        {
            string currentFlags = string.Empty;
            for (int i = 0; i < flags.Count; i++)
            {
                currentFlags += "," + flags[i].flagName;
            }
            throw new System.Exception("Flag not found, current flags are: " + currentFlags + ", use addFLag");
        }
        else
        {
            // Follows the same check, rebuild and move-to-end steps as the Vector3 overload.
            int index = getFlagIndex(name);
           

            Flag p = new Flag(name, FlagType.floatingPoint);

            if (flags[index].type != FlagType.floatingPoint)
            {
                throw new System.Exception("Wrong flag type");
            }

            p.val = val;
            flags.RemoveAt(index);
            flags.Add(p);
        }
    }

	public void setFlag(string name, bool val)
    {
        if (getFlag(name).flagName == "NOTFOUND")
        {
            string currentFlags = string.Empty;
            for (int i = 0; i < flags.Count; i++)
            {
                currentFlags += "," + flags[i].flagName;
            }
            throw new System.Exception("Flag not found, current flags are: " + currentFlags + ", use addFLag");
        }
        else
        {
            int index = getFlagIndex(name);
           

            Flag p = new Flag(name, FlagType.boolean);

            if (flags[index].type != FlagType.boolean)
            {
                throw new System.Exception("Wrong flag type");
            }

            p.swich = val;

            flags.RemoveAt(index);
            flags.Add(p);
        }
    }

	public void setFlag(string name, string text)
    {
        if (getFlag(name).flagName == "NOTFOUND")
        {
            string currentFlags = string.Empty;
            for (int i = 0; i < flags.Count; i++)
            {
                currentFlags += "," + flags[i].flagName;
            }
            throw new System.Exception("Flag not found, current flags are: " + currentFlags + ", use addFLag");
        }
        else
        {
            int index = getFlagIndex(name);
            

            Flag p = new Flag(name, FlagType.text);

            if (flags[index].type != FlagType.text)
            {
                throw new System.Exception("Wrong flag type");
            }

            p.text = text;
            flags.RemoveAt(index);
            flags.Add(p);
        }
    }

	public void setFlag(string name, int val)
    {
        if (getFlag(name).flagName == "NOTFOUND")
        {
            string currentFlags = string.Empty;
            for (int i = 0; i < flags.Count; i++)
            {
                currentFlags += "," + flags[i].flagName;
            }
            throw new System.Exception("Flag not found, current flags are: " + currentFlags + ", use addFLag");
        }
        else
        {
            int index = getFlagIndex(name);
            

            Flag p = new Flag(name, FlagType.integer);

            if (flags[index].type != FlagType.integer)
            {
                throw new System.Exception("Wrong flag type");
            }

            p.intVal = val;

            flags.RemoveAt(index);
            flags.Add(p);
        }
    }



    ///helper methods
    private Flag getFlag(string name)
    {

        // Linear search with an exact, case-sensitive comparison; the first match is returned as a
        // copy.
        for (int i = 0; i < flags.Count; i++)
        {

            if (flags[i].flagName == name)
            {
                return flags[i];
            }

        }

        // This sentinel is what callers compare against, which is why checkFlag and hasFlag refuse
        // the name NOTFOUND.
        return new Flag("NOTFOUND", FlagType.text);
    }

    private int getFlagIndex(string name)//will find and return the index of the searched flag, or else will return -1 if there was no flag witch searched name.
    {

        for (int i = 0; i < flags.Count; i++)
        {
            if (flags[i].flagName == name)
            {
                return i;
            }

        }

        return -1;
    }



	private void checkFlag(string fName)//throw exception if name is not valid
	{
		if(fName=="NOTFOUND")
			throw new System.Exception("Flag cannot be called NOTFOUND");
		
		// getFlag returns the sentinel only when the name is absent, so any other result means a
		// duplicate.
		if(getFlag(fName).flagName!="NOTFOUND")
			throw new System.Exception("Flag witch chosen name already exists!");
	}

    public bool hasFlag(string name)
    {
        // The reserved name throws instead of returning an answer, in the same way as checkFlag.
        if (name == "NOTFOUND")
            throw new System.Exception("Flag cannot be called NOTFOUND");

        if (getFlag(name).flagName != "NOTFOUND")
            return true ;

        return false;
    }
    #endregion functions

    #region encrypt

	// Encrypt the given string using the specified key.
    private string Encrypt(string originalString)
    {
        // Empty input also throws, even though the message mentions only null; write always passes
        // at least the data tags.
        if (String.IsNullOrEmpty(originalString))
        {
            throw new ArgumentNullException
                   ("The string which needs to be encrypted can not be null.");
        }

        // Create the encoder to write to a memory stream.
	  
		DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
        MemoryStream memoryStream = new MemoryStream();
		// Key and IV both come from bytes, and Decrypt must use the same pair.
		CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateEncryptor(bytes, bytes), CryptoStreamMode.Write);
        StreamWriter writer = new StreamWriter(cryptoStream);

        writer.Write(originalString);
        // The first Flush pushes the buffered text into the crypto stream before FlushFinalBlock
        // pads and encrypts the last block; in the reverse order the end of the text would be
        // lost.
        writer.Flush();
        cryptoStream.FlushFinalBlock();
        writer.Flush();

        // GetBuffer can be longer than the data written, so only Length bytes are encoded.
        return Convert.ToBase64String(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
    }

    // Decrypt the given string using the specified key.
    private string Decrypt(string cryptedString)
    {
        if (String.IsNullOrEmpty(cryptedString))
        {
            throw new ArgumentNullException
               ("The string which needs to be decrypted can not be null.");
        }

        DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
        // FromBase64String throws on text that is not valid Base64.
        MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(cryptedString));
		CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateDecryptor(bytes, bytes), CryptoStreamMode.Read);
        StreamReader reader = new StreamReader(cryptoStream);

        // StreamReader decodes as UTF-8 by default, which matches the default encoding of the
        // StreamWriter in Encrypt.
        return reader.ReadToEnd();
    }
    #endregion

    /// <summary>
    /// Returns a human readable string representing the Save List - useful for logging.
    /// </summary>
    /// <returns></returns>
    public string ToString()
    {
        // Declared without override, so it hides object.ToString and runs only when called through
        // a SaveFile-typed reference.
        string output = string.Empty;
        int flagNum = 0;
        // Works on an array copy of the list and numbers the flags from zero in list order.
        Flag[] flagsList = flags.ToArray();
        output = "Number of flags: " + flagsList.Length.ToString();
        foreach (Flag flag in flagsList)
        {
            output += "\nFlag #" + flagNum.ToString() + " (" + flag.flagName + ")";
            switch (flag.type)
            {
                case FlagType.boolean:
                    output += "\n\t\tFlag type: boolean, value: " + flag.swich.ToString();
                    break;
                case FlagType.floatingPoint:
                    output += "\n\t\tFlag type: float, value: " + flag.val.ToString();
                    break;
                case FlagType.text:
                    output += "\n\t\tFlag type: string, value: " + flag.text;
                    break;
                case FlagType.vector:
                    output += "\n\t\tFlag type: Vector3, value: " + new Vector3(flag.x, flag.y, flag.z).ToString();
                    break;
                case FlagType.integer:
                    output += "\n\t\tFlag type: integer, value: " + flag.intVal.ToString();
                    break;
            }
            output += "\nEnd flag #" + flagNum.ToString() + " (" + flag.flagName + ")";
            flagNum++;
        }

        return output;
    }

    public bool ExistSave
    {
        get
        {
            // Both the folder and name.sav must exist; the result reflects the disk at the time of
            // the call, not whether write has run on this object.
            if (Directory.Exists(Application.persistentDataPath + "/" + _softName))
            {
                if (File.Exists(Application.persistentDataPath + "/" + SoftName + "/" + name + ".sav"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
}

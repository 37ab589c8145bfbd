/*
 * Static helpers shared across the program: a cached device id, clocks derived from file-time
 * ticks, SHA-1 and hex formatting, reflection-based field filling and dumping, CSV reading, byte
 * copying and encryption, and object serialization. The CSV path first runs ReadCSV to turn text
 * into an Array of row Arrays of strings. CSV2ObjArray or ReadCSVky then maps those rows onto
 * objects or a Hashtable, and ReadCSVObj chains the two steps.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Security;
using System.Security.Cryptography;
using System.Reflection;
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.
#pragma warning disable 0162 // unreachable code.
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0067 // event never invoked

[Serializable]
public static class sUtility {
	public static string _uid;

	/// <summary>
	/// Read once and cached. When the device id equals "UnityEditor", the machine and user names
	/// are appended so that different editor machines get different ids.
	/// </summary>
	public static string uid {
		get 
		{
			if( null == _uid ) {
				_uid = UnityEngine.SystemInfo.deviceUniqueIdentifier;
				if( _uid == "UnityEditor" ) _uid = _uid + " "+System.Environment.MachineName + " "+System.Environment.UserName;
				}
			return _uid ;
			}
	}

    /// <summary>
    /// File-time ticks are 100 ns units, so dividing by 10000 gives milliseconds, by 10000000 gives
    /// seconds and by 10 gives microseconds. The l-prefixed variants below use ToFileTime with the
    /// same divisors.
    /// </summary>
    public static long Time() {return System.DateTime.Now.ToFileTimeUtc();}

    public static double dTime() {return Time();}

    public static long Milli() {return Time()/10000;}

    public static double Sec() {return dTime()/10000000;}
   
    public static double mSec() {return dTime()/10000;}

    public static double uSec() {return dTime()/10;}

    public static long lTime() {return System.DateTime.Now.ToFileTime();}

    public static double ldTime() {return lTime();}

    public static long lMilli() {return lTime()/10000;}

    public static double lSec() {return ldTime()/10000000;}
   
    public static double lmSec() {return ldTime()/10000;}

    public static double luSec() {return ldTime()/10;}

    /// <summary>
    /// Returns the SHA-1 digest of the UTF-8 bytes as 40 lowercase hex characters.
    /// </summary>
    public static string ComputHashString(string str){

		System.Security.Cryptography.SHA1 sha1 = System.Security.Cryptography.SHA1.Create();
		byte[] data = sha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(str));
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		for( int i=0;i<data.Length;i++){
			sb.Append(data[i].ToString("x2"));
			}
		
		return sb.ToString();
		}

    public static string ToHexString(byte[] b){
		return ToHexString(b,0,b.Length);
		}

    /// <summary>
    /// Writes two lowercase hex digits per byte for the l bytes starting at offset o, so the bytes
    /// 0x0A and 0xFF give "0aff".
    /// </summary>
    public static string ToHexString(byte[] b,long o,long l){
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		for( long i=o;i<o+l;i++){
			sb.Append(b[i].ToString("x2"));
			}
		
		return sb.ToString();
		}
		
	/// <summary>
	/// Assigns each entry of h to the public field of obj whose name equals the key. Entries with
	/// no matching field are logged and skipped.
	/// </summary>
	public static void SetValue(object obj,Hashtable h){
		
		sLog.writeln(new Object[]{"SetValue",obj});
		System.Type type = obj.GetType();
		foreach( DictionaryEntry d in h){
			string k = Boo.Lang.Runtime.RuntimeServices.Coerce(d.Key, typeof(string)) as string;
			object v = d.Value;
		
			FieldInfo finfo = type.GetField(k);
			if( null == finfo){
				sLog.debugtext(new Object[]{"unknown field",k,v,v.GetType()});
				continue;
				}
			sLog.writeln(new Object[]{k,v,v.GetType(),finfo.FieldType});
			// Int fields are passed through UnboxInt32 before assignment, so a boxed number of
			// another type is stored as an int.
			if( typeof(int) == finfo.FieldType ){
				v = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(v);
				}
				
			finfo.SetValue(obj,v);
			}
			
		return;
		}
    /// <summary>
    /// Splits on newlines and then on commas, with no quote handling. The appended newline and
    /// comma let the last line and the last cell match too. For example, "a,b\nc" gives
    /// [[a,b],[c]], while text that ends in a newline adds a final row holding one empty cell.
    /// </summary>
    public static UnityScript.Lang.Array ParseCSV(string text){
		UnityScript.Lang.Array _csvdat = new UnityScript.Lang.Array();
        MatchCollection mcl  = Regex.Matches(text + "\n", @"([^\n]*)\n");
        foreach (Match mline in mcl)
            {
                UnityScript.Lang.Array _csvline = new UnityScript.Lang.Array();
                MatchCollection mct= Regex.Matches(mline.Groups[1].Value + ",", @"([^,]*),");
                foreach (Match m in mct)
                {
                    _csvline.Add(m.Groups[1].Value);
                }
                sLog.writeln(_csvline);
                _csvdat.Add(_csvline);
            }
		return _csvdat;
		}

    public static UnityScript.Lang.Array ReadCSV(string file){
		System.IO.FileStream s = File.OpenRead(file);
		UnityScript.Lang.Array _csvdat = ReadCSV(s);
		s.Close();
		return _csvdat;
		}

    /// <summary>
    /// Reads line by line and rejoins comma-split cells that were quoted, so a quoted field cannot
    /// continue onto the next line. A line with no quotes gives one string per comma-separated
    /// cell.
    /// </summary>
    public static UnityScript.Lang.Array ReadCSV(System.IO.Stream s){
		UnityScript.Lang.Array _csvdat = new UnityScript.Lang.Array();
		
		System.IO.StreamReader rd = new System.IO.StreamReader(s);
		while( true){
			string text = rd.ReadLine();
			if( null == text )break;
		
			UnityScript.Lang.Array _csvline = new UnityScript.Lang.Array();
			
	        MatchCollection mct= Regex.Matches(text + ",", @"([^,]*),");
	        string bufline = null;
	        Boolean ing=false;
	        Boolean combline=false;
	        foreach (Match m in mct)
	        {
	        	// For the line a,"x,y",b the cells are a, "x, y" and b. "x opens ing with bufline
	        	// x, and y" closes it as x,y, so the row is [a, x,y, b]. A cell like "z" holding
	        	// both quotes splits into three parts and is added as z at once.
	        	if( -1 != m.Groups[1].Value.IndexOf("\""))
	        	{
	        		combline=true;
	        		if( false == ing ) {
	        			ing = true;
	        			bufline = "";
	    				string[] str=null;
						str=m.Groups[1].Value.Split(new char[] {'\"'});
	        			bufline = bufline + str[1] +"," ;
	        			if( 2 < str.Length ) { ing = false; _csvline.Add(str[1]); }
	        			}
	        		else {
	        			ing = false;
				   		string[] str=null;
						str=m.Groups[1].Value.Split(new char[] {'\"'});
	        			bufline = bufline + str[0];
	        			_csvline.Add(bufline);
	        			}
	        		}
	        	else
	        	{ combline = false;	}
	        		
	        		
	        	// Unquoted cells inside an open quote are appended to bufline with their comma
	        	// restored, so "a,b,c" builds a, then a,b, and closes as a,b,c.
	        	if( false == combline ) {
		        	if( ing ) {
		        			bufline = bufline +m.Groups[1].Value + "," ;
		        			}
        			else {
				        	_csvline.Add(m.Groups[1].Value);
		        			}
		        	
	        		}
	        	
	        }
            _csvdat.Add(_csvline);
			}
		
		return _csvdat;
		}

    /// <summary>
    /// Builds one object of the given type per row from ivalueLine onward. Field names come from
    /// row ikeyline, and each cell is parsed by its field's type. Header names with no matching
    /// field are logged, and their column is skipped.
    /// </summary>
    public static UnityScript.Lang.Array CSV2ObjArray(
			UnityScript.Lang.Array csv,
			System.Type type,
			int ikeyline,
			int ivalueLine){
		
		UnityScript.Lang.Array ar = new UnityScript.Lang.Array();
		
		string[] key = Boo.Lang.Runtime.RuntimeServices.Coerce(csv[ikeyline], typeof(string[])) as string[];
		FieldInfo[] fields = new FieldInfo[key.Length];
		int[] pos = new int[key.Length];
		for( int i= 0;i < key.Length;i++){
			string k = key[i];
			// A header such as hp_2 targets index 2 of the array field hp; names without an
			// underscore keep position 0.
			if( -1 != k.IndexOf("_")){
				string[] ss=k.Split(new char[] {'_'});
				k = ss[0];
				pos[i] = int.Parse(ss[1]);
				}
				
			fields[i] = type.GetField(k);
			if( null == fields[i])
				sLog.writeln(new Object[]{"unknown field",type,k});
			}
		int[] intpos = new int[1];
		string[] strpos = new string[1];
		
		for( int j= ivalueLine;j < csv.length;j++){
			UnityScript.Lang.Array dat = csv[j] as UnityScript.Lang.Array;
			
			System.Object obj = System.Activator.CreateInstance(type);
			
			for( int i= 0;i < key.Length;i++){
				
				System.Object v = dat[i];
				FieldInfo fu= fields[i];
				int vpos = 0;
				
				if( null == fu ) continue;
				
				if( typeof(int) == fu.FieldType )
					if( Boo.Lang.Runtime.RuntimeServices.ToBool(v) ) fu.SetValue(obj,int.Parse(v as string));
					else fu.SetValue(obj,0);
				else if( intpos.GetType() == fu.FieldType ){
					// Array fields are written in place, so the type's constructor must already
					// allocate them long enough for every index the header uses.
					int[] arpos = fu.GetValue(obj) as int[];
					vpos = pos[i];
					if( Boo.Lang.Runtime.RuntimeServices.ToBool(v) ) arpos[vpos] =int.Parse( v as string);
					else arpos[vpos] =0;
					}
				else if( strpos.GetType() == fu.FieldType ){
					string[] arpos = fu.GetValue(obj) as string[];
					vpos = pos[i];
					arpos[vpos] = v as string;
					}
				else if( typeof(float) == fu.FieldType )
					if( Boo.Lang.Runtime.RuntimeServices.ToBool(v) ) fu.SetValue(obj,float.Parse(v as string));
					else fu.SetValue(obj,0f);
				else if( typeof(bool) == fu.FieldType ){
					bool bb=false;
					if( Boo.Lang.Runtime.RuntimeServices.ToBool(v) ) {
						// Only a cell that parses to 1 gives true; any other integer gives false.
						if( 1 == int.Parse(v as string)) bb = true;
						fu.SetValue(obj,bb);
						}
					else fu.SetValue(obj,false);
					}
				else if( Boo.Lang.Runtime.RuntimeServices.ToBool(v) ) fu.SetValue(obj,v);
				else fu.SetValue(obj,string.Empty);
				}
			ar.Add(obj);
			}
		
		return ar;
		}

    public static UnityScript.Lang.Array ReadCSVObj(
			System.IO.Stream s,
			System.Type type,
			int ikeyline,
			int ivalueLine){
		return CSV2ObjArray(ReadCSV(s),type,ikeyline,ivalueLine);
		}

    public static UnityScript.Lang.Array ReadCSVObj(
			string file,
			System.Type type,
			int ikeyline,
			int ivalueLine){
		
		return CSV2ObjArray(ReadCSV(file),type,ikeyline,ivalueLine);
		}

    /// <summary>
    /// Adds column 0 as key and column 1 as value for each row with two or more cells; a repeated
    /// key keeps the last value.
    /// </summary>
    public static void ReadCSVky(System.IO.Stream s,int ivalueline,Hashtable h){
	
		UnityScript.Lang.Array c = ReadCSV(s);
		for( int j=ivalueline;j<c.length;j++){
			UnityScript.Lang.Array d = c[j] as UnityScript.Lang.Array;
			if( 1 < d.Count )h[d[0]]=d[1];
			}
		return ;
		}

    /// <summary>
    /// Unlike the stream overload, this uses Hashtable.Add, which throws ArgumentException when a
    /// key is already present, whether in h beforehand or from an earlier row.
    /// </summary>
    public static void ReadCSVky(string file,int ivalueline,Hashtable h){
		UnityScript.Lang.Array c = ReadCSV(file);
		for( int j=ivalueline;j<c.length;j++){
			UnityScript.Lang.Array d = c[j] as UnityScript.Lang.Array;
			if( 1 < d.Count )h.Add(d[0],d[1]);
			}
		return ;
		}	

	/// <summary>
	/// Logs a value recursively under dotted names. Value types and strings are logged directly,
	/// byte arrays as hex, Hashtable entries as n.key and Array elements under the same n. Any
	/// other object is logged through its public fields as n.field, and a null value is logged as
	/// the text &lt;NULL&gt;.
	/// </summary>
	public static void DumpField(
			System.Object n, 
			System.Object v
				){
		
		if( null == v ) v = "<NULL>";
		
		System.Type t = v.GetType();
		if( t.IsValueType ){
			caltetix.Utility.sLog2.logln(new Object[]{n,v});
			return;
			}
		
		byte[] aby= new byte[1];
		
		System.Type tby = aby.GetType();
		if( typeof(Hashtable) == t ){
			foreach( DictionaryEntry d in (Hashtable)v )
				DumpField(n+"."+d.Key,d.Value );
			}
		else if( typeof(UnityScript.Lang.Array) == t ){
			foreach( System.Object d in (UnityScript.Lang.Array)v )
				DumpField(n,d );
			}
		else if( typeof(string) == t ){
			caltetix.Utility.sLog2.logln(new Object[]{n,v});
			}
		else if( tby == t ){
			caltetix.Utility.sLog2.logln(new Object[]{n,ToHexString((byte[])v)});
			}
		else {
			FieldInfo[] fs = t.GetFields();
			foreach(FieldInfo f in fs ){
				DumpField(n+"."+f.Name,f.GetValue(v) );
				}
			}
		}
	
	/// <summary>
	/// Copies l bytes starting at o into a new array; the checked cast throws OverflowException
	/// when l exceeds the int range.
	/// </summary>
	public static byte[] Clone(byte[] b,long o,long l){
		byte[] b2 = new byte[checked((int)l)];
		System.Array.Copy(b,o,b2,0,l);
		return b2;
		}

	public static byte[] Clone(byte[] b){
		return Clone(b,0,b.Length);
		}
	
	/// <summary>
	/// Each call builds a fresh Encriptor initialized with the length l and runs enc over bytes o
	/// through o+l of b. The checked casts throw OverflowException when o or l does not fit the
	/// target type.
	/// </summary>
	public static void Encript(byte[] b,long o,long l){
		caltetix.Utility.Encriptor enc = new caltetix.Utility.Encriptor();
		enc.init(checked((uint)l));
		enc.enc(b,checked((int)o),checked((int)l));
		}

	public static void Encript(byte[] b){
		Encript(b,0,b.Length);
		}
	/// <summary>
	/// Serializes through ObjectStream into a MemoryStream and returns its bytes; FromBinary reads
	/// one object back from such bytes.
	/// </summary>
	public static byte[] ToBinary(object o){
		System.IO.MemoryStream s = new System.IO.MemoryStream();
		ObjectStream os = new ObjectStream(s);
		os.WriteObject(o);
		return s.ToArray();
		}
		
	public static object FromBinary(byte[] b){
		System.IO.MemoryStream s = new System.IO.MemoryStream(b);
		ObjectStream os = new ObjectStream(s);
		return os.ReadObject();
		}
	}

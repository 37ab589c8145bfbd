/*
 * Resolves game resources through a content-addressed store. SetSeed downloads a seed file whose
 * first line is the SHA-1 of a CSV index, and each index row (hash, size, name) becomes a FileInfo
 * in fis. Packed objects are cached under the persistent data path by hash, unpacked by UnpackSBZ
 * and checked with GitSha1, with a download used when the cache is missing or fails the check.
 * Synchronous reads block in YieldWWW, while asynchronous ones poll through sWorker via _AsyncWWW.
 * Textures share one cache table: requests for an entry still loading wait on its pending list,
 * and loads by file name go through a queue that runs one at a time.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using ComponentAce.Compression.Libs.zlib;
using ComponentAce.Compression.Libs;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class cFileLoadInfo {
	public WWW vwww;
	}

[System.Serializable]
public static class scPackageSystem {
	
	[System.Serializable]
	public class ZIS:System.IO.MemoryStream {
		
		public ZInputStream i;
		
		public ZIS(Stream s){
			this.i= new ZInputStream(s);
			}
		public override int ReadByte() {
			return this.i.Read();
			}
		public override int Read(byte[] b,int o,int l)	{
			int e = o+l;
			// Keeps reading until the requested l bytes are filled, since one inflate call may
			// return fewer; a negative count ends the read with -1.
			while (o < e){
				int r = this.i.read(b, o, (e-o));
				if(r<0)return -1;
				o += r;
				}
			// The loop only exits normally once o equals e, so this returns l.
			return l-(o-e);
			}
		}
	
	[System.Serializable]
	public class FileInfo {
		public string file;
		public string sha1;
		public int size;
		public string path;
		public string url;
		/// <summary>
		/// Call after sha1 is set. Both the local cache path and the remote URL are built from the
		/// content hash, so names sharing a hash share one copy.
		/// </summary>
		public virtual void init (){
			path = Application.persistentDataPath+"/"+this.sha1;
			url = scDataTable.GetURLAddress("obj/"+this.sha1);
			}
		}
	
	/// <summary>
	/// Count of texture loads in flight; doloading keeps it at zero or one so queued loads run one
	/// after another.
	/// </summary>
	public static int cnt = 0;
	public static SHA1CryptoServiceProvider vsha1 = new SHA1CryptoServiceProvider();
	/// <summary>
	/// Maps the name column of the seed index to its FileInfo; filled by SetSeed and read by
	/// GetFileInfo.
	/// </summary>
	public static Hashtable fis = new Hashtable();// FileInfo
	
	public static WWW YieldWWW(string url){
		var www = new WWW(url);
		while(!www.isDone)System.Threading.Thread.Sleep(1);
		return www;
		}
	
	public static void _AsyncWWW(WWW www,ArgCallback cb){
		// A finished request calls back at once on the caller's stack; otherwise a retry is pushed
		// onto sWorker, so the check repeats each time that worker runs it.
		if(www.isDone) cb.invoke(www);
		else sWorker.push(new ArgCallback((Array)new object[]{www, cb}, new System.Action<Array>(delegate(Array args){
			WWW pendingWww = (WWW)args[0];
			ArgCallback pendingCb = (ArgCallback)args[1];
			_AsyncWWW(pendingWww,pendingCb);
			})));
		}
	
	public static WWW AsyncWWW(string url,ArgCallback cb){
		var www = new WWW(url);
		_AsyncWWW(www,cb);
		return www;
		}
	
	public static string Sha1String(byte[] b){
		var sha1 = vsha1.ComputeHash(b);
		return sUtility.ToHexString(sha1);
		}
	
	public static string GitSha1(byte[] b){
		var ms = new MemoryStream();
		// Hashes the git blob form: "blob <length>", a zero byte, then the content. For 3 bytes
		// the header is "blob 3" followed by the zero byte.
		var v = "blob " + b.Length;
		var vb = System.Text.Encoding.UTF8.GetBytes(v);
		ms.Write(vb,0,vb.Length);
		ms.WriteByte(0);
		ms.Write(b,0,b.Length);
		return Sha1String(ms.ToArray());
		}
	
	public static byte[] UnpackSBZ(byte[] b){
		// Runs Encriptor's enc over the whole buffer, initialised with the buffer length, before
		// the result goes to Uncompress.
		caltetix.Utility.Encriptor dec = new caltetix.Utility.Encriptor();
		dec.init((uint)b.Length);
		dec.enc(b,0,b.Length);
		b = Uncompress(b);
		return b;
		}
	
	public static byte[] _ReadSBZ(object url){
		caltetix.Utility.sLog2.dbgln("download",url);
		var www = YieldWWW((string)url);
		byte[] b = UnpackSBZ(www.bytes);
		return b;
		}
	
	public static byte[] ReadSBZ(object file,object url,object sha1){
		byte[] b = null;
		byte[] zb = null;
		object s = null;
		// The cache file keeps the packed bytes, while the hash is checked against the unpacked
		// ones.
		string path = Application.persistentDataPath+"/"+file;
		if(File.Exists(path)){
			FileStream stream = File.OpenRead(path);
			if(stream == null)return null;
			zb = new byte[stream.Length];
			int r = stream.Read(zb,0,zb.Length);
			if(zb.Length != r){
				stream.Close();
				throw new System.Exception("Read Error! "+file);
				}
			stream.Close();
			b = UnpackSBZ(zb);
			s = scPackageSystem.GitSha1(b);
			// A cached copy that fails the check is dropped, so the download branch below replaces
			// it.
			if(!object.Equals(s, sha1)){
				caltetix.Utility.sLog2.wrnln("hash error!",sha1,s);
				b = null;
				}
			}
		if(b==null){
			caltetix.Utility.sLog2.dbgln("download",url);
			var www = YieldWWW((string)url);
			zb = www.bytes;
			// The cache file is overwritten before the hash check; a later read verifies it again.
			File.WriteAllBytes(path,zb);
			b = UnpackSBZ(zb);
			s = scPackageSystem.GitSha1(b);
			if(!object.Equals(s, sha1)){
				caltetix.Utility.sLog2.wrnln("hash error!",sha1,s);
				b = null;
				}
			}
		// Null when the downloaded copy also fails the hash check.
		return b;
		}
	
	/// <summary>
	/// Unlike ReadSBZ, the async paths hash the raw downloaded bytes with no UnpackSBZ step, and
	/// only a matching file is written to the cache.
	/// </summary>
	public static void ReadFileAsync_WWW(FileInfo fi,ArgCallback cb){
		caltetix.Utility.sLog2.dbgln("download",fi.url);
		AsyncWWW(fi.url,new ArgCallback((Array)new object[]{fi, cb}, new System.Action<Array,WWW>(delegate(Array args, WWW www){
			FileInfo info = (FileInfo)args[0];
			ArgCallback done = (ArgCallback)args[1];
			byte[] b = www.bytes;
			string s = scPackageSystem.GitSha1(b);
			if(s==info.sha1){
				File.WriteAllBytes(info.path,b);
				done.invoke(www);
				}else{
				caltetix.Utility.sLog2.wrnln("hash error!",info.sha1,s);
				done.invoke((object)null);
				}
			})));
		}
	
	public static void ReadFileAsync(FileInfo fi,ArgCallback cb){
		if(File.Exists(fi.path)){
			var url = "file:///"+fi.path;
			AsyncWWW(url,new ArgCallback((Array)new object[]{fi, cb}, new System.Action<Array,WWW>(delegate(Array args, WWW www){
				FileInfo info = (FileInfo)args[0];
				ArgCallback done = (ArgCallback)args[1];
				byte[] b = www.bytes;
				string s = scPackageSystem.GitSha1(b);
				if(s==info.sha1){
					done.invoke(www);
					}else{
					caltetix.Utility.sLog2.wrnln("hash error!",info.sha1,s);
					ReadFileAsync_WWW(info, done);
					}
				})));
			}else{
			ReadFileAsync_WWW(fi, cb);
			}
		}
	
	public static void SetSeed(string sF){
		var url = scDataTable.GetURLAddress("seed/"+sF);
		// The seed file's first line is the SHA-1 of the index CSV, used below as both the cache
		// name and the expected hash.
		var sb = _ReadSBZ(url);
		var s = new StreamReader(new MemoryStream(sb));
		var sF2 = s.ReadLine();
		caltetix.Utility.sLog2.dbgln("resource seed",sF2);
		url = scDataTable.GetURLAddress("obj/"+sF2);
		sb = scPackageSystem.ReadSBZ(sF2,url,sF2);
		var ss = new MemoryStream(sb);
		Array tbl = sUtility.ReadCSV(ss);
		var tblenm = tbl.GetEnumerator();
		// Each CSV row is hash, size, name; a later row with the same name replaces an earlier
		// one.
		while(tblenm.MoveNext()){
			Array tr = (Array)tblenm.Current;
			FileInfo fi = new FileInfo();
			 fi.sha1 = (string)tr[0];
			 // Size is parsed as long and narrowed to int.
			 fi.size = (int)long.Parse((string)tr[1]);
			 fi.file = (string)tr[2];
			fi.init();
			fis[fi.file] = fi;
			}
		}
	
	public static byte[] Uncompress(byte[] b){
		int size = 0;
		byte[] db = null;
		// The leading flag byte decides the format. A value of 1 means a 4-byte uncompressed
		// length at offset 1 and a zlib stream from offset 5. Any other value means the rest is
		// stored as is, so [0, 7, 9] becomes [7, 9].
		if(1 == b[0]){
			size = (int)System.BitConverter.ToUInt32(b,1);
			var ts = new ZIS(new MemoryStream(b,5,b.Length-5));
			db=new byte[size];
			ts.Read(db,0,size);
			}else{
			size = b.Length-1;
			db=new byte[size];
			System.Array.Copy(b,1,db,0,size);
			}
		return db;
		}
	
	// info return null when invaliude argument
	public static FileInfo GetFileInfo(string fn){
		// Lookup names get "src/" prepended, so "a.png" finds the index entry "src/a.png".
		var fi = fis["src/"+fn] as FileInfo;
		return fi ;
		}
	// url return null when invaliude argument
	public static string GetFileUrl(string fn){
		var fi = GetFileInfo(fn);
		return fi == null ? null : fi.url ;
		}
	
	public static Stream OpenStreamSync(string fn){
		var fi = GetFileInfo(fn) ;
		// The hash serves as both the cache file name and the expected hash for ReadSBZ.
		return fi==null ? null : 
			new MemoryStream(scPackageSystem.ReadSBZ(fi.sha1,fi.url,fi.sha1) );
		}
	
	
	// Object Table function
	
	public static Array ReadCSVObj(object fn,object t,object kl,object sl){
		Stream s = scPackageSystem.OpenStreamSync((string)fn);
		return s == null ? null : sUtility.ReadCSVObj(s,(Type)t,(int)kl,(int)sl);
		}
	
	public static object ReadCSVky(object fn,object kl,object v){
		Stream s = scPackageSystem.OpenStreamSync((string)fn);
		// Fills the caller's table v in place; the return value is null either way.
		if(s != null)sUtility.ReadCSVky(s,(int)kl,(Hashtable)v);
		return null;
		}
	

	// texture

	
	[System.Serializable]
	public class TextureInfo{
		public Texture2D texture;
		public int size;
		/// <summary>
		/// Callbacks waiting for the load. The list is set to null once the load finishes, which
		/// marks the entry as loaded.
		/// </summary>
		public Array pandingcb;
		public TextureInfo () {
		 	pandingcb = new Array();
			}
		}
	
	/// <summary>
	/// Shared by LoadTexture, keyed by content hash, and LoadTextureURL, keyed by URL.
	/// </summary>
	private static Hashtable TextureCache = new Hashtable(); 


	// load queue
	public static System.Collections.Queue que = new System.Collections.Queue();
	
	public static void doloading(){
		// cnt acts as a busy flag: a call while a load is running does nothing, and the finishing
		// callback starts the next queued item.
		if(cnt <= 0) {
			cnt++;
			if(que.Count > 0){
				var fi = que.Dequeue() as FileInfo;
				ReadFileAsync(fi ,new ArgCallback((Array)new object[]{fi.sha1}, new System.Action<Array,WWW>(delegate(Array args,WWW www ) {
					string sha1 = (string)args[0];
					var ti = (TextureInfo)TextureCache[sha1];
					// A null www means the hash check failed, leaving a null texture with size 0
					// for every waiter.
					ti.texture = www == null ? null : www.texture;
					ti.size = www == null ? 0 : (int)www.size;
					ArgCallback acb;
					var pandingcbnm = ti.pandingcb.GetEnumerator();
					while(pandingcbnm.MoveNext()){
						acb = pandingcbnm.Current as ArgCallback;
						acb.invoke(ti.texture,ti.size);
						}
					// Clearing the list switches later requests for this hash to immediate
					// callbacks.
					ti.pandingcb = null;
					cnt--;
					doloading();
					})));
				}else if(que.Count == 0){
				cnt--;
				}
				
			}
		}
	
	public static void addloadqueue(FileInfo fi){
		que.Enqueue(fi);
		doloading();
		}
	
	// use Texture Cache
	
	public static void LoadTexture(string fn,ArgCallback cb){
		var fi = GetFileInfo(fn);
		// Unknown names call back with a single null argument.
		if(null == fi ) cb.invoke((object)null);
		else {
			var sha1 = fi.sha1;
			var ti = (TextureInfo)TextureCache[sha1];
			if(ti!=null){
				if(ti.pandingcb!=null)ti.pandingcb.Add(cb);
				else cb.invoke(ti.texture,ti.size);
				}else{
				ti = new TextureInfo();
				// The entry is registered before queueing, so repeat requests for the same hash
				// join the pending list instead of loading twice.
				TextureCache[sha1] = ti;
				ti.pandingcb.Add(cb);
				addloadqueue(fi);
				}
			}
		}
	
	public static void LoadTextureURL(string url,ArgCallback cb){
		caltetix.Utility.sLog2.dbgln(url);
		var ti = (TextureInfo)TextureCache[url];
		if(ti!=null){
			if(ti.pandingcb!=null)ti.pandingcb.Add(cb);
			else cb.invoke(ti.texture,ti.size);
			}else{
			ti = new TextureInfo();
			TextureCache[url] = ti;
			ti.pandingcb.Add(cb);
			// URL loads bypass the queue and the hash check and start at once.
			AsyncWWW(url, new ArgCallback((Array)new object[]{url}, new System.Action<Array,WWW>(delegate(Array args,WWW www ) {
				string key = (string)args[0];
				var info = (TextureInfo)TextureCache[key];
				info.texture = www.texture;
				info.size = (int)www.size;
				ArgCallback acb;
				var pandingcbnm = info.pandingcb.GetEnumerator();
				while(pandingcbnm.MoveNext()){
					acb = pandingcbnm.Current as ArgCallback;
					acb.invoke(info.texture,info.size);
					}
				info.pandingcb = null;
				})));
			}
		}
	
	}

/*
 * Loads an SQLite database into memory. init reads the bundled file from StreamingAssets, and
 * loadFromServer replaces it with a versioned download. Both coroutines copy the bytes into a
 * MemoryStream and open it as the named stream "stream2".
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;

public class ConnDB
{
		public static ConnDB ins;
		public SQLiteDB DB;
        public string DBFileName = "test.db";
		
		public virtual IEnumerator  init()
		{
			// init sets the shared instance and creates DB, so it must run before loadFromServer,
			// which closes this DB.
			ins = this;
			byte[] _Bytes = null;
			string _Log = string.Empty ;
			DB = new SQLiteDB();
			string _DBPath = Application.streamingAssetsPath + "/"+DBFileName;   // For Standalone Player
			_Log += "asset path is: " + _DBPath;
			
			WWW  www = new WWW( _DBPath );
			yield return www;
			
			_Bytes = www.bytes;
			
			if(_Bytes!=null)
			{
				try
				{
					MemoryStream memStream = new MemoryStream();
					memStream.Write(_Bytes , 0 , _Bytes.Length);
					
					DB.OpenStream("stream2", memStream);   // Named Stream, Mem Data
					_Log+="\nDatabase created! named stream: stream2" ;
				}
				catch (Exception e)
				{
					_Log+= "\nTest Fail with Exception " + e.ToString();
					_Log+= "\n\n Did you copy test.db into StreamingAssets ?\n";
				}
			}
			Debug.Log( _Log );

            // The file_response event is sent even when loading failed.
            EventCenter.instance().send(this, "file_response", null);
		}

		
		public virtual IEnumerator loadFromServer(int version,string url)
		{
			byte[] _Bytes = null;
			string _Log = string.Empty ;
            DBFileName = "data.unity3d";

            SceneConfig.instance().show_loading(true);

			_Log += url;
			
			// The download is cached by version, so the same version number reuses the stored
			// bundle.
			WWW  www = WWW.LoadFromCacheOrDownload(url,version);
			yield return www;

            SceneConfig.instance().hide_loading();
			
				if(string.IsNullOrEmpty(www.error))
				{					    
				    AssetBundle assetBundle = www.assetBundle;
                    TextAsset txt = assetBundle.mainAsset as TextAsset;
				    // The bundle's main asset must be a TextAsset, and its bytes are taken before
				    // the bundle and its assets are unloaded.
				    _Bytes = txt.bytes;				 
				    assetBundle.Unload(true);
				    
				}
				else
				{
                    // After a download error no bytes are set, so the database already open is
                    // kept.
                    SceneConfig.instance().show_systemTips("更新数据库错误");
					 
				}
			
			
			
			if(_Bytes!=null)
			{
				try
				{
                    DB.Close();
					MemoryStream memStream = new MemoryStream();
					memStream.Write(_Bytes , 0 , _Bytes.Length);
					
					DB.OpenStream("stream2", memStream);   // Named Stream, Mem Data
					_Log+="\nDatabase created! named stream: stream2" ;
				}
				catch (Exception e)
				{
					_Log+= "\nTest Fail with Exception " + e.ToString();
					_Log+= "\n\n Did you copy test.db into StreamingAssets ?\n";
				}
			}
			Debug.Log( _Log );
        }

	

}

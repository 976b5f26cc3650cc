/*
 * Persists a string-keyed dictionary as JSON encrypted with Rijndael under secret, in
 * persistentDataPath as prefsFile plus ".bin". Awake loads it, each SetValue rewrites the whole
 * file, and the typed getters return defaults for missing keys.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.IO;

public class Security : MonoBehaviour {

	public static Security instance;

	public string secret;
	public string prefsFile;

	public Dictionary<string, object> datas = new Dictionary<string, object>();

	void Awake(){
		instance = this;

		//Load previous data from file
		Dictionary<string, object> dict = Load(prefsFile);
		// Load returns null both for a missing file and for one that fails to decrypt or parse, so
		// either case starts empty and the next Save overwrites the file.
		if(dict!=null){
			datas = dict;
		}else{
			datas.Clear();
		}
	}

	public object GetValue(string key){
		if(!datas.ContainsKey(key)){
			return null;
		}

		return datas[key];
	}

	public void SetValue(string key, object value){
		datas[key] = value;
		Save();
	}
	
	public void Save(){
		Save(prefsFile, datas);
	}


	public string GetString(string key){
		return (string)GetValue(key);
	}

	/// <summary>
	/// Convert handles values read back from the file, which arrive as whatever numeric type the
	/// JSON parser produced.
	/// </summary>
	public int GetInt(string key){
		object val = GetValue(key);
		if(val==null)return 0;

		return System.Convert.ToInt32(val);
	}

	/// <summary>
	/// A key stored with a null value counts as absent.
	/// </summary>
	public bool HasKey(string key){
		object val = GetValue(key);
		if(val==null)return false;

		return true;
	}

	public bool GetBool(string key){
		object val = GetValue(key);
		if(val==null)return false;

		// Throws InvalidCastException if the stored value is not a bool.
		return (bool)val;
	}

	public void Save(string key, Dictionary<string, object> datas){
		try{
			string path = Path.Combine(Application.persistentDataPath, key + ".bin");
			File.WriteAllBytes(path, Encrypt(MiniJSON.Json.Serialize(datas), secret));
		}catch{
			Debug.LogError("Save error");
		}
	}

	public Dictionary<string, object> Load(string key){

		string path = Path.Combine(Application.persistentDataPath, key + ".bin");

		if(File.Exists(path)){
			try{
				string data = Decrypt(File.ReadAllBytes(path), secret);
				
				return MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
			}catch{
				Debug.LogError("Load error");
			}
		}

		return null;
	}
	
	static public byte[] Encrypt(string toEncrypt, string key )
	{ 
		// The secret must encode to 16, 24 or 32 UTF-8 bytes, the key sizes Rijndael accepts.
		byte[] keyArray = Encoding.UTF8.GetBytes(key);
		byte[] toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);
		
		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key=keyArray;
		rDel.Mode=CipherMode.ECB;
		// PKCS7 pads to whole 16-byte blocks: 20 bytes of JSON become 32, and exactly 32 become
		// 48.
		rDel.Padding=PaddingMode.PKCS7;
		
		
		ICryptoTransform cTransform = rDel.CreateEncryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, 
		                                                    toEncryptArray.Length);
		return resultArray;
	} 
	
	static public string Decrypt(byte[] toEncryptArray, string key ) 
	{ 
		
		byte[] keyArray = Encoding.UTF8.GetBytes(key);
		
		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key=keyArray;
		rDel.Mode=CipherMode.ECB;
		rDel.Padding=PaddingMode.PKCS7;
		
		
		ICryptoTransform cTransform = rDel.CreateDecryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, 
		                                                    toEncryptArray.Length);
		
		return Encoding.UTF8.GetString(resultArray);
	}
}

/*
 * Provides DES encryption to and from uppercase hex text, and a machine activation check built on
 * it. GetActive derives an 8-character key from a CPU id, DES-encrypts the id with that key and
 * MD5-hashes the hex result. IsAuthor compares that hash with the Author value of the stored
 * Config.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;


using System.Management;

namespace Evmero.Syvitor.BusinessFacade
{
	/// <summary>
	/// Encryption and decryption helpers.
	/// </summary>
	public class Enc
	{
		private Enc(){}
		public static string Encrypt(string pToEncrypt,string sKey)
		{
			DESCryptoServiceProvider  des = new DESCryptoServiceProvider();

			// Encoding.Default uses the system code page, so Decrypt must run under the same code
			// page to get the original text back; sKey must give exactly 8 ASCII bytes, which
			// serve as both key and IV.
			byte[] inputByteArray = System.Text.Encoding.Default.GetBytes(pToEncrypt);
			des.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
			des.IV = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
			cs.Write(inputByteArray, 0, inputByteArray.Length);
			cs.FlushFinalBlock();
			StringBuilder ret = new StringBuilder();
			foreach(byte b in ms.ToArray())
			{
				// Each byte becomes two uppercase hex digits, so one 8-byte cipher block gives 16
				// characters.
				ret.AppendFormat("{0:X2}", b);
			}

			return ret.ToString();
		}

		public static string Decrypt(string pToDecrypt,string sKey)
		{
			DESCryptoServiceProvider des = new DESCryptoServiceProvider();
			byte[] inputByteArray=new byte[pToDecrypt.Length/2];
			int x,i;
			// Reads the hex back two characters at a time; a trailing odd character is ignored.
			for(x=0;x<pToDecrypt.Length/2;x++)
			{
				i = (Convert.ToInt32(pToDecrypt.Substring(x*2,2),16));
				inputByteArray[x]=(byte)i;
			}
			des.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
			des.IV = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
			cs.Write(inputByteArray, 0, inputByteArray.Length);
			cs.FlushFinalBlock();
			return System.Text.Encoding.Default.GetString(ms.ToArray()); 
		}

		public static string GetCPUInfo()
		{
			string cpuInfo = "";//cpu serial number

			ManagementClass mc = new ManagementClass("Win32_Processor");
			ManagementObjectCollection moc = mc.GetInstances();

			// With several processors the last one's ProcessorId is kept; with none the result is
			// empty.
			foreach (ManagementObject mo in moc)
			{
				cpuInfo=mo.Properties["ProcessorId"].Value.ToString();
			}
			
			return cpuInfo;
		}

		/// <summary>
		/// Gets the activation code for this machine
		/// </summary>
		/// <param name="cpuId">cpuId</param>
		public static string GetActive(string cpuId)
		{
			string sKey = EncKey(cpuId);
			string strc=Enc.Encrypt(cpuId,sKey);
			string strmd5=MD5Encrypt(strc);
			return strmd5;
		}

		/// <summary>
		/// Encryption key
		/// </summary>
		/// <param name="cpuId">cpuId</param>
		public static string EncKey(string cpuId)
		{
			//DES key must be 8 characters, so take 8 characters from the string
			string sKey="";
			// Takes the characters at positions 0,2,...,14, wrapped by the id's length: e.g.
			// "ABCDEF" gives indices 0,2,4,0,2,4,0,2 and the key "ACEACEAC"; an empty id throws on
			// the modulo by zero.
			for(int i=0;i<8;i++)
			{
				int num=i*2;
				string s=cpuId.Substring(num%cpuId.Length,1);
				sKey+=s;
			}
			return sKey;
		}

		/// <summary>
		/// MD5 hash
		/// </summary>
		public static string MD5Encrypt(string strText)
		{
			// Returns the MD5 digest as 32 uppercase hex characters, the form that Config.Author
			// is compared against.
			return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(strText,"MD5");
		}

		/// <summary>
		/// Checks whether the machine is authorized
		/// </summary>
		public static bool IsAuthor(string cpuId)
		{
			Evmero.Syvitor.BusinessRules.Config config=ConfigSystem.GetConfig();
			if(config!=null)
			{
				if(Enc.GetActive(cpuId)==config.Author)//if the activation code matches, the authorization is valid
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

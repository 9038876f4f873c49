/*
 * Produces a lowercase hex MD5 digest of a string's UTF-8 bytes.
 */
using System.Text;
using System.Security.Cryptography;

namespace FENRELIA.Controllers
{
	public class StringToMd5
	{
		public string ChangeStringToMD5(string _string)
		{

			StringBuilder sb = new StringBuilder();
			MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();

			byte[] bytes = md5Provider.ComputeHash(new UTF8Encoding().GetBytes(_string));

			for (int i = 0; i < bytes.Length; i++)
			{
				// "x2" writes two lowercase hex digits per byte, so 16 bytes become 32 characters.
				sb.Append(bytes[i].ToString("x2"));
			}

			return sb.ToString();
		}

	}
}

namespace Bravinix.Utils
{
	using System;
	using System.Collections.Specialized;
	using System.IO;
	using System.Net;
	using System.Text;
	using System.Web;

	/// <summary>
	/// Sends PostItems to Url as an HTML form post and returns the reply text.
	/// </summary>
	public class PostSubmitter
	{
		/// <summary>
		/// accessService calls a service of the server; it is posted the same way.
		/// </summary>
		public enum PostTypeEnum
		{
			Post,
			accessService
		}

		public string Url;
		public NameValueCollection PostItems = new NameValueCollection();
		public PostTypeEnum Type = PostTypeEnum.Post;

		/// <summary>
		/// Items added twice under one name are sent twice; an item added with a null value is sent
		/// empty.
		/// </summary>
		public string Post()
		{
			StringBuilder data = new StringBuilder();
			foreach (string key in PostItems.AllKeys)
				foreach (string value in PostItems.GetValues(key) ?? new string[] { "" })
				{
					if (data.Length > 0)
						data.Append('&');
					data.Append(HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(value));
				}
			byte[] body = Encoding.UTF8.GetBytes(data.ToString());
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
			request.Method = "POST";
			request.ContentType = "application/x-www-form-urlencoded";
			request.ContentLength = body.Length;
			using (Stream s = request.GetRequestStream())
				s.Write(body, 0, body.Length);
			using (WebResponse response = request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream()))
				return reader.ReadToEnd();
		}
	}
}

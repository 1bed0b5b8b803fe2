/*
 * Parses JSON response strings of the form {state, params: {resultList: [...]}} into typed lists
 * of category entries and search results. Each Init method parses the outer object and continues
 * only when state is "0". It then re-reads params as an object and deserializes each resultList
 * element into the target class. Any other state yields an empty list. The methods share no state,
 * so calls can come in any order, and a private helper downloads an image from a URI.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;

namespace solnotra
{
	public class SearchData
	{
		/// <summary>
		/// JSON.NET fills these fields by matching JSON keys to field names; keys absent from an
		/// element leave the field null.
		/// </summary>
		public class FirstAreaOrIndustry
		{
			public string code;

			public string flag;

			public string id;

			public string name;

			public string type;
		}

		public class SecondAreaOrIndustry
		{
			public string code;

			public string id;

			public string name;

			public string type;
		}

		public class SearchResult
		{
			public string addr;

			public string detailedAddr;

			public string intro;

			public string isAttent;

			public string lat;

			public string lng;

			public string memId;

			public string pubActId = "";

			public string ppId = "";

			public string pubActName;

			public string pubActType;

			/// <summary>
			/// The getter prefers pubActId and falls back to ppId when pubActId is null or empty:
			/// pubActId "" with ppId "42" returns "42". The setter writes both fields, so they stay
			/// equal afterwards.
			/// </summary>
			public string pubActId1
			{
				get
				{
					if (string.IsNullOrEmpty(pubActId))
					{
						return ppId;
					}
					return pubActId;
				}
				set
				{
					ppId = value;
					pubActId = value;
				}
			}

			public string signature;

			public string telephone;

			public string verified;

			public string avatar;
		}

		public List<FirstAreaOrIndustry> InitFirstAreaOrIndustry(string content)
		{
			List<FirstAreaOrIndustry> list = new List<FirstAreaOrIndustry>();
			// Any failure, such as malformed JSON or a missing state, params or resultList key, is
			// caught, and the entries added before it are returned.
			try
			{
				JObject jObject = JObject.Parse(content);
				if (jObject["state"].ToString() == "0")
				{
					// Parsing the text of params accepts either a nested object or a string value
					// that itself holds JSON.
					jObject = JObject.Parse(jObject["params"].ToString());
					JArray jArray = (JArray)JsonConvert.DeserializeObject(jObject["resultList"].ToString());
					for (int i = 0; i < jArray.Count; i++)
					{
						FirstAreaOrIndustry item = JsonConvert.DeserializeObject<FirstAreaOrIndustry>(jArray[i].ToString());
						list.Add(item);
					}
				}
				return list;
			}
			catch
			{
				return list;
			}
		}

		/// <summary>
		/// Same steps as InitFirstAreaOrIndustry but without a try/catch, so malformed content or a
		/// missing key throws to the caller.
		/// </summary>
		public List<FirstAreaOrIndustry> InitProduct(string content)
		{
			List<FirstAreaOrIndustry> list = new List<FirstAreaOrIndustry>();
			JObject jObject = JObject.Parse(content);
			if (jObject["state"].ToString() == "0")
			{
				jObject = JObject.Parse(jObject["params"].ToString());
				JArray jArray = (JArray)JsonConvert.DeserializeObject(jObject["resultList"].ToString());
				for (int i = 0; i < jArray.Count; i++)
				{
					FirstAreaOrIndustry item = JsonConvert.DeserializeObject<FirstAreaOrIndustry>(jArray[i].ToString());
					list.Add(item);
				}
			}
			return list;
		}

		public List<SecondAreaOrIndustry> InitSecondAreaOrIndustry(string content)
		{
			List<SecondAreaOrIndustry> list = new List<SecondAreaOrIndustry>();
			try
			{
				JObject jObject = JObject.Parse(content);
				if (jObject["state"].ToString() == "0")
				{
					jObject = JObject.Parse(jObject["params"].ToString());
					JArray jArray = (JArray)JsonConvert.DeserializeObject(jObject["resultList"].ToString());
					for (int i = 0; i < jArray.Count; i++)
					{
						SecondAreaOrIndustry item = JsonConvert.DeserializeObject<SecondAreaOrIndustry>(jArray[i].ToString());
						list.Add(item);
					}
				}
				return list;
			}
			catch
			{
				return list;
			}
		}

		public List<SecondAreaOrIndustry> InitSecondProduct(string content)
		{
			List<SecondAreaOrIndustry> list = new List<SecondAreaOrIndustry>();
			try
			{
				JObject jObject = JObject.Parse(content);
				if (jObject["state"].ToString() == "0")
				{
					jObject = JObject.Parse(jObject["params"].ToString());
					JArray jArray = (JArray)JsonConvert.DeserializeObject(jObject["resultList"].ToString());
					for (int i = 0; i < jArray.Count; i++)
					{
						SecondAreaOrIndustry item = JsonConvert.DeserializeObject<SecondAreaOrIndustry>(jArray[i].ToString());
						list.Add(item);
					}
				}
				return list;
			}
			catch
			{
				return list;
			}
		}

		/// <summary>
		/// Blocks until the response arrives and decodes its body with Image.FromStream; network or
		/// decode errors throw to the caller.
		/// </summary>
		private static Image UriConverToImage(string strUri)
		{
			using (Stream stream = WebRequest.Create(strUri).GetResponse().GetResponseStream())
			{
				return Image.FromStream(stream);
			}
		}

		/// <summary>
		/// Has no exception handling, so parse errors reach the caller; a state other than "0"
		/// returns an empty list.
		/// </summary>
		public List<SearchResult> InitSearchResult(string content)
		{
			List<SearchResult> list = new List<SearchResult>();
			JObject jObject = JObject.Parse(content);
			if (jObject["state"].ToString() == "0")
			{
				jObject = JObject.Parse(jObject["params"].ToString());
				JArray jArray = (JArray)JsonConvert.DeserializeObject(jObject["resultList"].ToString());
				for (int i = 0; i < jArray.Count; i++)
				{
					SearchResult item = JsonConvert.DeserializeObject<SearchResult>(jArray[i].ToString());
					list.Add(item);
				}
			}
			return list;
		}
	}
}

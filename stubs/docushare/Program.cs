// Stand-in for a DocuShare server, as the DocuShare connector (part 011, Obrefen.CalveLor.Rms.DS) speaks to it:
// an HttpListener on 127.0.0.1:<port> answering POST /dsweb/<VERB>/<handle> (GET for Expunge, GET, GETRENDITION,
// GETPI), keeping collections, documents, their properties, renditions and print instructions in the data folder,
// one folder per handle. Start: mono DocuShareStandIn.exe <port> <data folder>
// Users: <data folder>/users.txt, one "name:password" a line, read at each login.
// A fresh data folder gets one top-level collection, Collection-1 ("Root"), to create folders and documents in,
// owned by the first user of users.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;

namespace Obrefen.CalveLor.Stubs.DocuShare
{
	internal static class Program
	{
		private static string _data;

		/// <summary>
		/// AmberUser cookie value to user name; sessions end with the process.
		/// </summary>
		private static readonly Dictionary<string, string> Sessions = new Dictionary<string, string>();

		/// <summary>
		/// Schema of each class: "name type [ro]".
		/// </summary>
		private static readonly string[] CollectionProps = { "title string", "description string", "keywords string", "summary string", "abstract string", "author string", "expiration_date date", "creationdate date ro", "getlastmodified date ro", "entityowner string ro" };
		private static readonly string[] FileProps = CollectionProps.Concat(new[] { "CatalogReady boolean", "Price float", "PublishedDate date", "Publisher string", "Subject string", "PageCount integer", "getcontenttype string ro", "getcontentlength integer ro", "document string ro" }).ToArray();

		private static int Main(string[] args)
		{
			if (args.Length != 2)
			{
				Console.Error.WriteLine("usage: mono DocuShareStandIn.exe <port> <data folder>");
				return 1;
			}
			_data = Path.GetFullPath(args[1]);
			Directory.CreateDirectory(_data);
			if (!All().Any())
			{
				string users = Path.Combine(_data, "users.txt");
				Save(NewObject("Collection", "", "Root", File.Exists(users) ? File.ReadLines(users).First().Split(':')[0] : ""));
			}
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
			listener.Start();
			Console.WriteLine("DocuShare stand-in on http://127.0.0.1:{0}, data in {1}", args[0], _data);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				try
				{
					Handle(context.Request, context.Response);
					context.Response.Close();
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(e.Message);
					context.Response.Abort();
				}
			}
		}

		private static void Handle(HttpListenerRequest req, HttpListenerResponse res)
		{
			string[] path = req.Url.AbsolutePath.Trim('/').Split('/');
			string verb = path.Length > 1 && path[0] == "dsweb" ? path[1] : "";
			string handle = path.Length > 2 ? Uri.UnescapeDataString(path[2]) : "";
			byte[] body;
			using (MemoryStream buffer = new MemoryStream())
			{
				req.InputStream.CopyTo(buffer);
				body = buffer.ToArray();
			}
			if (verb == "Login")
			{
				Login(Parse(body), res);
				return;
			}
			Cookie cookie = req.Cookies["AmberUser"];
			string user;
			if (cookie == null || !Sessions.TryGetValue(cookie.Value, out user))
			{
				res.StatusCode = 401;
				return;
			}
			if (verb == "PROPFIND" && handle == "Server")
			{
				Reply(res, 207, Xml(w => WriteSchema(w)));
				return;
			}
			if (verb == "Search")
			{
				Search(Parse(body), res);
				return;
			}
			Dictionary<string, string> obj = Load(handle);
			if (obj == null && !(verb == "PROPFIND" && handle.Length == 0))
			{
				res.StatusCode = 404;
				return;
			}
			string kind = verb.EndsWith("RENDITION") ? "renditions" : "printinstructions";
			string filename = Uri.UnescapeDataString(req.Headers["DS-Filename"] ?? "");
			switch (verb)
			{
				case "PROPFIND":
					PropFind(handle, obj, Parse(body), req, res);
					break;
				case "MKCOL":
					if (obj[".class"] != "Collection")
					{
						res.StatusCode = 404;
						break;
					}
					Dictionary<string, string> folder = NewObject("Collection", handle, Parse(body).SelectSingleNode("//displayname").InnerText, user);
					Save(folder);
					res.AddHeader("DocuShare-handle", folder[".handle"]);
					res.StatusCode = 201;
					break;
				case "PROPPATCH":
					foreach (XmlElement prop in Parse(body).SelectNodes("//set/prop/*"))
					{
						obj[prop.Name == "displayname" ? "title" : prop.Name] = prop.InnerText;
					}
					Touch(obj);
					break;
				case "Expunge":
					foreach (Dictionary<string, string> gone in All().Where(o => Under(o, handle)).ToList())
					{
						Directory.Delete(Path.Combine(_data, gone[".handle"]), true);
					}
					Directory.Delete(Path.Combine(_data, handle), true);
					break;
				case "PUT":
					res.StatusCode = 200;
					if (obj[".class"] == "Collection")
					{
						obj = NewObject("File", handle, filename, user);
						res.AddHeader("DocuShare-handle", obj[".handle"]);
						res.StatusCode = 201;
					}
					obj["document"] = filename;
					obj["getcontenttype"] = req.ContentType ?? "application/octet-stream";
					Touch(obj);
					File.WriteAllBytes(Path.Combine(_data, obj[".handle"], "content"), body);
					break;
				case "GET":
					string content = Path.Combine(_data, handle, "content");
					if (!File.Exists(content))
					{
						res.StatusCode = 404;
						break;
					}
					res.AddHeader("DS-Filename", Uri.EscapeDataString(obj["document"]));
					Reply(res, 200, File.ReadAllBytes(content), obj["getcontenttype"]);
					break;
				case "ADDRENDITION":
				case "ADDPI":
					string part = PartFile(handle, kind, req.Headers[TypeHeader(kind)], filename);
					if (File.Exists(part) && req.Headers["DS-Overwrite"] == "F")
					{
						res.StatusCode = 409;
						break;
					}
					Directory.CreateDirectory(Path.GetDirectoryName(part));
					File.WriteAllBytes(part, body);
					break;
				case "GETRENDITION":
				case "GETPI":
					part = PartFile(handle, kind, req.QueryString["type"], req.QueryString["name"]);
					if (!File.Exists(part))
					{
						res.StatusCode = 404;
						break;
					}
					Reply(res, 200, File.ReadAllBytes(part), "application/octet-stream");
					break;
				case "DELETERENDITION":
				case "DELETEPI":
					uint mask = uint.Parse(req.Headers[TypeHeader(kind)]);
					foreach (KeyValuePair<string, uint> p in Parts(handle, kind))
					{
						if ((p.Value & mask) != 0 && (filename.Length == 0 || PartName(p.Key) == filename))
						{
							File.Delete(p.Key);
						}
					}
					break;
				default:
					res.StatusCode = 405;
					break;
			}
		}

		private static void Login(XmlDocument request, HttpListenerResponse res)
		{
			XmlNode user = request.SelectSingleNode("//username");
			XmlNode password = request.SelectSingleNode("//password");
			string users = Path.Combine(_data, "users.txt");
			if (user == null || password == null || !File.Exists(users)
				|| !File.ReadAllLines(users).Contains(user.InnerText + ":" + password.InnerText))
			{
				res.StatusCode = 401;
				return;
			}
			string token = Guid.NewGuid().ToString("N");
			Sessions[token] = user.InnerText;
			res.AddHeader("Set-Cookie", "AmberUser=" + token + "; Path=/");
		}

		/// <summary>
		/// Depth 0 (or none) answers the object itself, 1 its children, infinity its whole subtree; the empty handle
		/// is the server root, above the top-level objects. DS-Class-Scope limits the classes answered.
		/// </summary>
		private static void PropFind(string handle, Dictionary<string, string> obj, XmlDocument request, HttpListenerRequest req, HttpListenerResponse res)
		{
			string depth = req.Headers["Depth"] ?? "0";
			IEnumerable<Dictionary<string, string>> objects;
			if (depth == "1")
			{
				objects = All().Where(o => o[".parent"] == handle);
			}
			else if (depth == "infinity")
			{
				objects = All().Where(o => Under(o, handle));
			}
			else
			{
				objects = obj == null ? new Dictionary<string, string>[0] : new[] { obj };
			}
			string scope = req.Headers["DS-Class-Scope"];
			if (scope != null)
			{
				objects = objects.Where(o => scope.Split(';').Contains(o[".class"]));
			}
			Reply(res, 207, MultiStatus(objects, Names(request.SelectSingleNode("//prop"))));
		}

		/// <summary>
		/// Answers the objects in the scope collection's subtree (or everywhere) for which every &lt;eq&gt; of the
		/// where clause holds, with the selected properties and always the display name.
		/// </summary>
		private static void Search(XmlDocument request, HttpListenerResponse res)
		{
			List<string> names = Names(request.SelectSingleNode("//select/prop"));
			if (!names.Contains("displayname"))
			{
				names.Add("displayname");
			}
			XmlNode href = request.SelectSingleNode("//from/scope/href");
			string scope = href == null ? "" : href.InnerText.Substring(href.InnerText.LastIndexOf('/') + 1);
			List<XmlNode> conditions = request.SelectNodes("//where//eq").Cast<XmlNode>().ToList();
			IEnumerable<Dictionary<string, string>> found = All().Where(o => Under(o, scope)
				&& conditions.All(eq => Same(Value(o, eq["prop"].FirstChild.Name), eq["literal"].InnerText)));
			Reply(res, 207, MultiStatus(found, names));
		}

		private static bool Same(string stored, string literal)
		{
			Func<string, string> norm = s => s.ToLowerInvariant() == "1" ? "true" : s.ToLowerInvariant() == "0" ? "false" : s.ToLowerInvariant();
			return stored != null && norm(stored) == norm(literal);
		}

		private static List<string> Names(XmlNode prop)
		{
			return prop == null ? new List<string>() : prop.ChildNodes.OfType<XmlElement>().Select(e => e.Name).ToList();
		}

		private static byte[] MultiStatus(IEnumerable<Dictionary<string, string>> objects, List<string> names)
		{
			return Xml(w =>
			{
				w.WriteStartElement("multistatus");
				foreach (Dictionary<string, string> o in objects)
				{
					w.WriteStartElement("response");
					w.WriteElementString("href", "/dsweb/" + o[".handle"]);
					w.WriteStartElement("propstat");
					w.WriteStartElement("prop");
					foreach (string name in names)
					{
						WriteProp(w, o, name);
					}
					w.WriteEndElement();
					w.WriteEndElement();
					w.WriteEndElement();
				}
				w.WriteEndElement();
			});
		}

		private static void WriteProp(XmlWriter w, Dictionary<string, string> o, string name)
		{
			switch (name)
			{
				case "handle":
				case "parents":
				case "entityowner":
					string target = name == "handle" ? o[".handle"] : name == "parents" ? o[".parent"] : o[".owner"];
					w.WriteStartElement(name);
					if (target.Length > 0)
					{
						w.WriteStartElement("dsref");
						w.WriteAttributeString("handle", name == "entityowner" ? "User-" + target : target);
						if (name == "entityowner")
						{
							w.WriteElementString("username", target);
						}
						w.WriteEndElement();
					}
					w.WriteEndElement();
					break;
				case "renditions":
				case "printinstructions":
					w.WriteStartElement(name);
					foreach (KeyValuePair<string, uint> p in Parts(o[".handle"], name))
					{
						w.WriteStartElement(name.TrimEnd('s'));
						w.WriteAttributeString("type", p.Value.ToString());
						w.WriteAttributeString("name", PartName(p.Key));
						w.WriteAttributeString("size", new FileInfo(p.Key).Length.ToString());
						w.WriteEndElement();
					}
					w.WriteEndElement();
					break;
				default:
					string value = Value(o, name);
					if (value != null)
					{
						w.WriteElementString(name, value);
					}
					break;
			}
		}

		private static string Value(Dictionary<string, string> o, string name)
		{
			string value;
			string content = Path.Combine(_data, o[".handle"], "content");
			switch (name)
			{
				case "displayname":
					return o["title"];
				case "entitytype":
					return o[".class"];
				case "getcontentlength":
					return File.Exists(content) ? new FileInfo(content).Length.ToString() : null;
				default:
					return o.TryGetValue(name, out value) ? value : null;
			}
		}

		private static void WriteSchema(XmlWriter w)
		{
			w.WriteStartElement("multistatus");
			w.WriteStartElement("response");
			w.WriteStartElement("propstat");
			w.WriteStartElement("prop");
			w.WriteStartElement("schemata");
			w.WriteElementString("schemata_version", "1");
			foreach (string cls in new[] { "Collection", "File" })
			{
				w.WriteStartElement("classschema");
				w.WriteAttributeString("name", cls);
				foreach (string prop in cls == "Collection" ? CollectionProps : FileProps)
				{
					string[] parts = prop.Split(' ');
					w.WriteStartElement("propschema");
					w.WriteElementString("name", parts[0]);
					w.WriteElementString("type", parts[1]);
					if (parts.Length > 2)
					{
						w.WriteElementString("read_only", "");
					}
					w.WriteEndElement();
				}
				w.WriteEndElement();
			}
			w.WriteEndElement();
			w.WriteEndElement();
			w.WriteEndElement();
			w.WriteEndElement();
			w.WriteEndElement();
		}

		private static string TypeHeader(string kind)
		{
			return kind == "renditions" ? "DS-Rendition-Type" : "DS-PI-Type";
		}

		/// <summary>
		/// A rendition or print instruction is the file "&lt;type number&gt;_&lt;escaped name&gt;" in the
		/// object's "renditions" or "printinstructions" folder.
		/// </summary>
		private static string PartFile(string handle, string kind, string type, string name)
		{
			return Path.Combine(_data, handle, kind, uint.Parse(type) + "_" + Uri.EscapeDataString(name));
		}

		private static string PartName(string file)
		{
			string name = Path.GetFileName(file);
			return Uri.UnescapeDataString(name.Substring(name.IndexOf('_') + 1));
		}

		private static IEnumerable<KeyValuePair<string, uint>> Parts(string handle, string kind)
		{
			string folder = Path.Combine(_data, handle, kind);
			return !Directory.Exists(folder) ? Enumerable.Empty<KeyValuePair<string, uint>>()
				: Directory.GetFiles(folder).Select(f => new KeyValuePair<string, uint>(f, uint.Parse(Path.GetFileName(f).Split('_')[0])));
		}

		/// <summary>
		/// Properties of an object are kept in "&lt;handle&gt;/props", one escaped "name TAB value" a line. Keys
		/// the server keeps for itself start with a dot, which no XML property name can.
		/// </summary>
		private static Dictionary<string, string> Load(string handle)
		{
			if (handle.Length == 0 || handle.IndexOfAny(new[] { '/', '\\', '.' }) >= 0)
			{
				return null;
			}
			string file = Path.Combine(_data, handle, "props");
			if (!File.Exists(file))
			{
				return null;
			}
			return File.ReadAllLines(file).Select(l => l.Split('\t'))
				.ToDictionary(kv => Uri.UnescapeDataString(kv[0]), kv => Uri.UnescapeDataString(kv[1]));
		}

		private static void Save(Dictionary<string, string> o)
		{
			Directory.CreateDirectory(Path.Combine(_data, o[".handle"]));
			File.WriteAllLines(Path.Combine(_data, o[".handle"], "props"),
				o.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
		}

		private static void Touch(Dictionary<string, string> o)
		{
			o["getlastmodified"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
			Save(o);
		}

		private static IEnumerable<Dictionary<string, string>> All()
		{
			return Directory.GetDirectories(_data).Select(d => Load(Path.GetFileName(d))).Where(o => o != null);
		}

		/// <summary>
		/// True when the object lies below the given collection; everything lies below the root, "".
		/// </summary>
		private static bool Under(Dictionary<string, string> o, string ancestor)
		{
			for (Dictionary<string, string> p = o; p != null && p[".parent"].Length > 0; p = Load(p[".parent"]))
			{
				if (p[".parent"] == ancestor)
				{
					return true;
				}
			}
			return ancestor.Length == 0;
		}

		/// <summary>
		/// Handles are numbered from the counter file of the data folder, never reused.
		/// </summary>
		private static Dictionary<string, string> NewObject(string cls, string parent, string title, string owner)
		{
			string counter = Path.Combine(_data, "counter");
			int number = File.Exists(counter) ? int.Parse(File.ReadAllText(counter)) + 1 : 1;
			File.WriteAllText(counter, number.ToString());
			string now = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
			return new Dictionary<string, string>
			{
				{ ".handle", cls + "-" + number }, { ".class", cls }, { ".parent", parent }, { ".owner", owner },
				{ "title", title }, { "creationdate", now }, { "getlastmodified", now }
			};
		}

		private static XmlDocument Parse(byte[] body)
		{
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.Load(new MemoryStream(body));
			return document;
		}

		private static byte[] Xml(Action<XmlWriter> write)
		{
			MemoryStream buffer = new MemoryStream();
			using (XmlWriter w = XmlWriter.Create(buffer, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
			{
				write(w);
			}
			return buffer.ToArray();
		}

		private static void Reply(HttpListenerResponse res, int status, byte[] body, string contentType = "text/xml")
		{
			res.StatusCode = status;
			res.ContentType = contentType;
			res.ContentLength64 = body.Length;
			res.OutputStream.Write(body, 0, body.Length);
		}
	}
}

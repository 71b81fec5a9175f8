// Version service stand-in: NOT the version web service. A small console program that answers
// the three SOAP 1.1 operations of WebServiceVersionSoap (namespace http://tempuri.org/) on
// 127.0.0.1, computed from a release folder given at start, and serves that folder's files.
// In the release folder, update-keep.txt names files that an update must not overwrite and
// update-remove.txt files that it must delete (one relative name a line; both optional).
// Start: mono VersionServiceStub.exe PORT RELEASE_FOLDER
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using StandIn;
using System.Xml.Serialization;

namespace VersionServiceStub
{
    public class VersionService : HttpStandIn
    {
        private const string Tempuri = "http://tempuri.org/";
        private const string KeepList = "update-keep.txt";
        private const string RemoveList = "update-remove.txt";
        private readonly string _release;

        public VersionService(int port, string release) : base(port)
        {
            _release = Path.GetFullPath(release);
        }

        public static void Main(string[] args)
        {
            new VersionService(int.Parse(args[0]), args[1]).Start();
            Console.WriteLine("Version service stand-in on http://127.0.0.1:{0}/ for {1}", args[0], args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        protected override byte[] Serve(HttpListenerContext context)
        {
            if (context.Request.HttpMethod == "POST")
            {
                context.Response.ContentType = "text/xml; charset=utf-8";
                return Encoding.UTF8.GetBytes(Answer(XDocument.Load(context.Request.InputStream), "http://" + context.Request.Url.Authority + "/files/"));
            }
            var file = Path.Combine(_release, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).Substring("/files/".Length));
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        /// <summary>
        /// The SOAP response to the operation in the request's body; its one parameter is read
        /// whatever its name's letter case.
        /// </summary>
        private string Answer(XDocument request, string files)
        {
            var operation = request.Descendants().First(e => e.Name.Namespace == Tempuri);
            var name = operation.Elements().First().Value;
            var program = Path.Combine(_release, name + ".exe");
            var version = File.Exists(program) ? FileVersionInfo.GetVersionInfo(program).ProductVersion : null;
            var result = new StringBuilder();
            using (var writer = XmlWriter.Create(result, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
                writer.WriteStartElement("soap", "Body", null);
                writer.WriteStartElement(operation.Name.LocalName + "Response", Tempuri);
                switch (operation.Name.LocalName)
                {
                    case "GetVersion":
                        writer.WriteElementString("GetVersionResult", Tempuri, version == null ? "-1" : version.Replace(".", ""));
                        break;
                    case "GetVersionString":
                        writer.WriteElementString("GetVersionStringResult", Tempuri, version ?? "");
                        break;
                    case "GetUpdateXmlFile":
                        new XmlSerializer(typeof(DataSet), new XmlRootAttribute("GetUpdateXmlFileResult") { Namespace = Tempuri })
                            .Serialize(writer, UpdateFiles(files));
                        break;
                    default:
                        throw new InvalidOperationException("Unknown operation " + operation.Name);
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return result.ToString();
        }

        /// <summary>
        /// A row per release file: its address, its name in the program's folder, the folder to
        /// create for it, whether it overwrites, and whether it is deleted.
        /// </summary>
        private DataSet UpdateFiles(string files)
        {
            var table = new DataTable("File");
            table.Columns.Add("Url", typeof(string));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Folder", typeof(string));
            table.Columns.Add("Overwrite", typeof(bool));
            table.Columns.Add("Delete", typeof(bool));
            var keep = List(KeepList);
            foreach (var file in Directory.GetFiles(_release, "*", SearchOption.AllDirectories).OrderBy(f => f))
            {
                var name = file.Substring(_release.Length + 1).Replace('\\', '/');
                if (name != KeepList && name != RemoveList)
                {
                    table.Rows.Add(files + name, name, Path.GetDirectoryName(name), !keep.Contains(name), DBNull.Value);
                }
            }
            foreach (var name in List(RemoveList))
            {
                table.Rows.Add("", name, "", false, true);
            }
            var updates = new DataSet("Update");
            updates.Tables.Add(table);
            return updates;
        }

        private string[] List(string name)
        {
            var path = Path.Combine(_release, name);
            return File.Exists(path) ? File.ReadAllLines(path).Where(l => l.Trim() != "").ToArray() : new string[0];
        }
    }
}

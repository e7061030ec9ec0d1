// Stand-in for the VI container SDK wrapper (not in the tree), with the members ViUtils calls.
// A container (.vpc) is a zip holding its element files flat beside the manifest "project.vpf".
// The manifest's first line is the project type; each further line describes one element, tab
// separated: name, type, scope, submission order (above 0 for a submission file), job-ticket ID
// (-1 for none), job-ticket order and MIME type. A submission and its ticket (type "jtk") share
// the job-ticket ID.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Obrefen.CalveLor.Rms.VpSdkWrapper
{
    public enum ProjectType
    {
        PROJECT_TYPE_UNKNOWN,
        PROJECT_TYPE_VPS,
        PROJECT_TYPE_INDUSTRIAL_PDF,
        PROJECT_TYPE_PPML,
        PROJECT_TYPE_PS
    }

    public enum ResourceScope
    {
        RESOURCE_SCOPE_PROJECT,
        RESOURCE_SCOPE_FOLDER,
        RESOURCE_SCOPE_GLOBAL
    }

    public class CVpException : Exception
    {
        public CVpException(string message) : base(message)
        {
        }
    }

    public class CVpUtils
    {
        public void VpSdkInitialize()
        {
        }

        public void VpSdkFinished()
        {
        }

        /// <summary>
        /// Reads the project type from the container's manifest, and the name of the first
        /// submission's job ticket ("" if none).
        /// </summary>
        public ProjectType VpProjectTypeFromVPC(ref string jobticket, string vpcFile)
        {
            jobticket = "";
            CVpProject project = new CVpProject();
            using (ZipArchive zip = CVpProject.OpenZip(vpcFile))
            {
                ZipArchiveEntry manifest = zip.GetEntry(CVpProject.ManifestName);
                if (manifest == null)
                {
                    return ProjectType.PROJECT_TYPE_UNKNOWN;
                }
                using (StreamReader reader = new StreamReader(manifest.Open()))
                {
                    project.Read(reader, "");
                }
            }
            if (project.GetSubmissionFileCount() > 0)
            {
                jobticket = project.ItemJobTicketFile(0);
            }
            return project.Type;
        }
    }

    public class CVpProject
    {
        internal const string ManifestName = "project.vpf";
        private const string TicketType = "jtk";

        private readonly string _folder;
        private readonly List<CVpElement> _elements = new List<CVpElement>();
        private string _manifest;

        internal CVpProject()
        {
            _folder = "";
        }

        /// <summary>
        /// The project works in the folder of the given search-path file.
        /// </summary>
        public CVpProject(string setPathFile)
        {
            _folder = Path.GetDirectoryName(Path.GetFullPath(setPathFile));
        }

        internal ProjectType Type { get; private set; }

        internal static ZipArchive OpenZip(string vpcFile)
        {
            FileStream file = new FileStream(vpcFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                return new ZipArchive(file, ZipArchiveMode.Read);
            }
            catch (InvalidDataException e)
            {
                file.Close();
                throw new CVpException("Not a VI container: " + vpcFile + ": " + e.Message);
            }
        }

        /// <summary>
        /// Unpacks the container into the working folder and opens its manifest.
        /// </summary>
        public void OpenArchive(string vpcFile)
        {
            using (ZipArchive zip = OpenZip(vpcFile))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    if (entry.Name.Length == 0)
                    {
                        continue;
                    }
                    using (Stream input = entry.Open())
                    using (FileStream output = File.Create(Path.Combine(_folder, entry.Name)))
                    {
                        input.CopyTo(output);
                    }
                }
            }
            OpenProject(Path.Combine(_folder, ManifestName));
        }

        /// <summary>
        /// Opens an unpacked manifest; its elements sit beside it.
        /// </summary>
        public void OpenProject(string vpfFile)
        {
            if (string.IsNullOrEmpty(vpfFile) || !File.Exists(vpfFile))
            {
                throw new CVpException("VI project file not found: " + vpfFile);
            }
            _manifest = vpfFile;
            using (StreamReader reader = File.OpenText(vpfFile))
            {
                Read(reader, Path.GetDirectoryName(vpfFile));
            }
        }

        internal void Read(TextReader reader, string folder)
        {
            ProjectType type;
            Type = Enum.TryParse(reader.ReadLine(), out type) ? type : ProjectType.PROJECT_TYPE_UNKNOWN;
            _elements.Clear();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Length > 0)
                {
                    _elements.Add(CVpElement.Parse(line, folder));
                }
            }
        }

        public int GetSubmissionFileCount()
        {
            return Submissions().Count;
        }

        public string ItemSubmissionFile(int index)
        {
            return Submissions()[index].Path;
        }

        /// <summary>
        /// The full path of the ticket linked to the submission by its job-ticket ID, or "".
        /// </summary>
        public string ItemJobTicketFile(int index)
        {
            int id = Submissions()[index].GetJobTicketID();
            CVpElement ticket = _elements.Find(e => id != -1 && e.Type == TicketType && e.GetJobTicketID() == id);
            return ticket == null ? "" : ticket.Path;
        }

        public CVpElement Find(string fileName)
        {
            return _elements.Find(e => string.Equals(e.Name, fileName, StringComparison.OrdinalIgnoreCase));
        }

        public void Add(CVpElement element)
        {
            _elements.Add(element);
        }

        public void Save()
        {
            using (StreamWriter writer = File.CreateText(_manifest))
            {
                writer.WriteLine(Type);
                foreach (CVpElement element in _elements)
                {
                    writer.WriteLine(element.ToLine());
                }
            }
        }

        /// <summary>
        /// Writes the manifest and the element files, flat, as a container over vpcFile.
        /// </summary>
        public void Export(string vpcFile)
        {
            using (ZipArchive zip = new ZipArchive(File.Create(vpcFile), ZipArchiveMode.Create))
            {
                Pack(zip, _manifest, ManifestName);
                foreach (CVpElement element in _elements)
                {
                    Pack(zip, element.Path, element.Name);
                }
            }
        }

        private static void Pack(ZipArchive zip, string file, string name)
        {
            using (Stream output = zip.CreateEntry(name).Open())
            using (FileStream input = File.OpenRead(file))
            {
                input.CopyTo(output);
            }
        }

        private List<CVpElement> Submissions()
        {
            List<CVpElement> submissions = _elements.FindAll(e => e.GetSubmissionOrder() > 0);
            submissions.Sort((a, b) => a.GetSubmissionOrder().CompareTo(b.GetSubmissionOrder()));
            return submissions;
        }
    }

    public class CVpElement
    {
        private string _name = "";
        private string _path = "";
        private string _type = "";
        private ResourceScope _scope;
        private int _submissionOrder;
        private int _jobTicketId = -1;
        private int _jobTicketOrder;
        private string _mimeType = "";

        internal string Name { get { return _name; } }
        internal string Path { get { return _path; } }
        internal string Type { get { return _type; } }

        public int GetSubmissionOrder() { return _submissionOrder; }
        public int GetJobTicketID() { return _jobTicketId; }
        public void SetName(string name) { _name = name; }
        public void SetPath(string path) { _path = path; }
        public void SetScope(ResourceScope scope) { _scope = scope; }
        public void SetType(string type) { _type = type; }
        public void SetJobTicketID(int id) { _jobTicketId = id; }
        public void SetJobTicketOrder(int order) { _jobTicketOrder = order; }
        public void SetMimeType(string mimeType) { _mimeType = mimeType; }

        internal string ToLine()
        {
            return string.Join("\t", _name, _type, _scope, _submissionOrder, _jobTicketId, _jobTicketOrder, _mimeType);
        }

        internal static CVpElement Parse(string line, string folder)
        {
            string[] fields = line.Split('\t');
            if (fields.Length != 7)
            {
                throw new CVpException("Bad VI manifest line: " + line);
            }
            CVpElement element = new CVpElement();
            element._name = fields[0];
            element._path = System.IO.Path.Combine(folder, fields[0]);
            element._type = fields[1];
            element._scope = (ResourceScope)Enum.Parse(typeof(ResourceScope), fields[2]);
            element._submissionOrder = int.Parse(fields[3]);
            element._jobTicketId = int.Parse(fields[4]);
            element._jobTicketOrder = int.Parse(fields[5]);
            element._mimeType = fields[6];
            return element;
        }
    }
}

using System;
using System.Collections;
using System.Runtime.Remoting.Messaging;

namespace Obrefen.CalveLor.WFDBCommon
    {
    /**
	 * Data Model of a Workflow in Database
	 */
	[Serializable()]
	public class WorkflowData
		{
        /// <summary>
        /// The following attributes represent the following
        /// <list type="number">
        /// <item> Unique Identifier </item>
        /// <item> Color Management Policy Name </item>
        /// <item> Status of CMP as a enum: <see cref="WorkflowStatus"/> </item>
        /// <item> User description for CMP</item>
        /// <item> (Not yet implemented) User Interface Configuration valid across equivalent Contexts of the CMP</item>
        /// <item> Last Modified time when any of the attributes are changed to this CMP</item>
        /// <item> Number of jobs in database corresponding to this CMP</item>
        /// <item> Number of hotfolders in database associated with this CMP</item>
        /// </list>
        /// </summary>
		public int id;
		public string name;		
		public WorkflowStatus status;
		public string description;
		public string UIConfiguration;
		public string modifiedDate;	
		public int activeJobCount;
		public int hotFolderCount;
        public string attributePool;
        public bool hidden;

        /// <summary>
        /// This flag is not set by any constructor and does not affect IsDynamicWorkflow, which
        /// checks only the name.
        /// </summary>
        public bool workflowDynamic;
        
        /// <summary>
        /// Determines whether a SubJobs at a RendezvousJoin instance should wait for all SubJobs belonging to the parent Job or
        /// should it wait for only its siblings.
        /// </summary>
        public WorkflowRendezvous IgnoreNonRendezvoused
        {
            get
            {
                return _ignoreNonRendezvoused;
            }
            set
            {
                _ignoreNonRendezvoused = value;
            }
        }

        /// <summary>
        /// Default value is to not care about other SubJobs in the parent.
        /// </summary>
        private WorkflowRendezvous _ignoreNonRendezvoused = WorkflowRendezvous.WorkflowHasNoJoin;



		public WorkflowData()
			{
			// An id of -1 marks a record that has no database identity yet; every other
			// constructor sets the id explicitly.
			id = -1;
			}

		public WorkflowData(int id,
							string name,
							WorkflowStatus status,
							string description,
							string UIConfig,
							string modifiedDate,
							int jobCount)
			{
			this.id = id;	
			this.name = name;
			this.status = status;
			this.description = description;
			UIConfiguration = UIConfig;
			this.modifiedDate = modifiedDate;
			activeJobCount = jobCount;
            // The constructors without an attributePool argument set it to an empty string, so it
            // is not null on those paths.
            attributePool = "";			
			}

		public WorkflowData(int id,
							string name,
							WorkflowStatus status,
							string description,
							string UIConfig,
							string modifiedDate,
							int jobCount,
							int hotFolderCount)
			{
			this.id = id;	
			this.name = name;
			this.status = status;
			this.description = description;
			UIConfiguration = UIConfig;
			this.modifiedDate = modifiedDate;
			activeJobCount = jobCount;
			this.hotFolderCount = hotFolderCount;
            attributePool = "";
			}

		public WorkflowData(int id,
							string name,
							WorkflowStatus status,
							string description,
							string UIConfig,
							string modifiedDate,
							int jobCount,
							int hotFolderCount, 
                            string attributePool)
			{
			this.id = id;	
			this.name = name;
			this.status = status;
			this.description = description;
			UIConfiguration = UIConfig;
			this.modifiedDate = modifiedDate;
			activeJobCount = jobCount;
			this.hotFolderCount = hotFolderCount;
            this.attributePool = attributePool;
        }

        public WorkflowData(int id,
                            string name,
                            WorkflowStatus status,
                            string description,
                            string UIConfig,
                            string modifiedDate,
                            int jobCount,
                            int hotFolderCount,
                            string attributePool,
                            WorkflowRendezvous ignoreNonRend)
        {
            this.id = id;
            this.name = name;
            this.status = status;
            this.description = description;
            UIConfiguration = UIConfig;
            this.modifiedDate = modifiedDate;
            activeJobCount = jobCount;
            this.hotFolderCount = hotFolderCount;
            this.attributePool = attributePool;

            // Going through the property keeps one place of assignment; when this constructor is
            // not used, the field stays WorkflowHasNoJoin.
            IgnoreNonRendezvoused = ignoreNonRend;
        }

        public WorkflowData(IWorkflow iwf)
        {
            id = iwf.id;
            name = iwf.name;
            status = iwf.status;
            description = iwf.description;
            UIConfiguration = iwf.UIConfiguration;
            modifiedDate = iwf.modifiedDate;
            activeJobCount = iwf.activeJobCount;
            hotFolderCount = iwf.hotFolderCount;
            attributePool = iwf.attributePool;

            // The IWorkflow member name differs from this property name; the two refer to the same
            // rendezvous setting.
            IgnoreNonRendezvoused = iwf.IgnoreNonRendezvousingSubJobs;
        }


        // Added for Dynamic Workflow
        private static string _dynamicWorkflowName = "071707051119wf";

        /// <summary>
        /// Display name is the name displayed to the user including a localized version of the hidden "Dynamic Workflow" name.
        /// </summary>
        public String displayName
        {
            get
            {
                // Only the label shown to the user changes; name still holds the stored name, and
                // lookups by name must keep using it.
                return this.IsDynamicWorkflow() ? WorkflowData.GetDynamicWorkflowDisplayName() : name;
            }
        }

        /// <summary>
        /// Determines whether this wfData represents the DynamicWorkflow, judged by its real name.
        /// </summary>
        public bool IsDynamicWorkflow()
        {
            return WorkflowData.IsDynamicWorkflow( this.name );
        }

        /// <summary>
        /// Determines whether a wfName is the real name of the DynamicWorkflow.
        /// </summary>
        /// <param name="wfName">Real DynamicWorkflow name.</param>
        /// <returns>True if the wfName is the DynamicWorkflow.  Otherwise false.</returns>
        public static bool IsDynamicWorkflow(String wfName)
        {
            // Plain string equality: a null wfName returns false rather than throwing.
            return wfName == _dynamicWorkflowName;
        }

        /// <summary>
        /// Returns the real name of DynamicWorkflow.
        /// </summary>
        /// <returns>the real name of DynamicWorkflow.</returns>
        public static String GetDynamicWorkflowName()
        {
            return _dynamicWorkflowName;
        }

        /// <summary>
        /// Returns a string that can be displayed to the user to denote that they have selected 
        /// DynamicWorkflow.
        /// </summary>
        public static String GetDynamicWorkflowDisplayName()
        {
            // Falls back to an empty string when no localized text is loaded, so callers always
            // get a non-null value and never throw here.
            if (CommonStrings.ms_commonStrings.m_DynamicWorkflowString != null && CommonStrings.ms_commonStrings.m_DynamicWorkflowString.Length > 0)
                return CommonStrings.ms_commonStrings.m_DynamicWorkflowString;
            else
                return ""; //Probably not the best action but it will not crash.
        }

        public static bool IsDynamicWorkflowDisplayName(string name)
        {
            // With no localized text loaded, the display name is empty, so an empty name also
            // counts as the dynamic workflow display name. Callers comparing user input should
            // keep that in mind.
            return name == WorkflowData.GetDynamicWorkflowDisplayName();
        }


		}





	[Serializable()]
	public class ImportResultData
		{
		public int id;
		public string name;
		public bool resultStatus;

		public ImportResultData(int id, string name, bool status)
			{
			this.id = id;
			this.name = name;
			resultStatus = status;
			}
		}



	/// <summary>
	/// <xs:attribute name="Node.name" type="xs:string" />
	/// <xs:attribute name="Node.iconIndex" type="xs:int" />
	/// <xs:attribute name="Node.iconProcessType" type="xs:string" />
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Obrefen.CalveLor/WFDBCommon")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://Obrefen.CalveLor/WFDBCommon", IsNullable=false)]
	public class ExternalProcess {
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Node")]
		public Node[] Node;
	}

	/// <summary>
	/// <xs:attribute name="Config.name" type="xs:string" />
	/// <xs:attribute name="Config.inputPath" type="xs:string" />
	/// <xs:attribute name="Config.errorPath" type="xs:string" />
	/// <xs:attribute name="Config.scriptPath" type="xs:string" />
	/// <xs:attribute name="Config.parameters" type="xs:string" />
	/// <xs:attribute name="Config.workingPath" type="xs:string" />
	/// <xs:attribute name="Config.outputPath" type="xs:string" />
	/// <xs:attribute name="Config.timeout" type="xs:int" />
	/// <xs:attribute name="Config.userName" type="xs:string" />
	/// <xs:attribute name="Config.userPassword" type="xs:string" />
	/// <xs:attribute name="Config.metaDataOption" type="xs:boolean" />
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Obrefen.CalveLor/WFDBCommon")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://Obrefen.CalveLor/WFDBCommon", IsNullable=false)]
	public class Node {
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Config")]
		public Config[] Config;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string name;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int iconIndex;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string iconProcessType;
	}

	/// <summary>
	/// Each Config is stored as attributes on a Config element under a Node in the same XML
	/// namespace, so changing a field name changes the stored XML and breaks reading existing
	/// documents.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Obrefen.CalveLor/WFDBCommon")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://Obrefen.CalveLor/WFDBCommon", IsNullable=false)]
	public class Config {
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string name;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string inputPath;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string errorPath;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string scriptPath;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string parameters;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string workingPath;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string outputPath;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int timeout;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string userName;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string userPassword;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool metaDataOption;
	}

	[Serializable()]
	public class ExternalProcessInfo 
		{
		public ExternalProcess epNodes;
		/// <summary>
		/// The status fields in these summary classes are plain ints whose meaning is set by the
		/// code that fills them.
		/// </summary>
		public int status;
		}

	[Serializable()]
	public class WFHotFolderInfo 
		{
		public WFHotFolderData hfInfo;
		public int status;
		}

	[Serializable()]
	public class PrintNodeInfo 
		{
		public string printNodeName;
		public string printerName;
		public int status;
		}

	[Serializable()]
	public class SaveNodeInfo 
		{
		public string saveNodeName;
		public string location;
		public int status;
		}

	[Serializable()]
	public class JDFExportNodeInfo 
		{
		public string jdfExportNodeName;
		public string location;
		public int status;
		}

	[Serializable()]
	public class ColorProfileInfo 
		{
		public string colorNodeName;
		/// <summary>
		/// ArrayList holds untyped items, so readers must cast each element to whatever type the
		/// producer stored.
		/// </summary>
		public ArrayList colorProfiles;
		public int status;
		}
		
	[Serializable()]
	public class PreflightProfileInfo 
		{
		public string preflightNodeName;
		public ArrayList preflightProfiles;
		public int status;
		}
		
	[Serializable()]
	public class OptimizeProfileInfo 
		{
		public string optimizeNodeName;
		public ArrayList colorProfiles;
		public int status;
		}
		
	[Serializable()]
	public class PressmarksImageInfo 
		{
		public string pressmarksNodeName;
		public ArrayList pressmarksImages;
		public int status;
		}

	[Serializable()]
	public class WatermarksImageInfo 
		{
		public string watermarksNodeName;
		public ArrayList watermarksImages;
		public int status;
		}
	
	[Serializable()]
	public class ConvertNodeInfo 
		{
		public string convertNodeName;
		public ArrayList jobOptions;
		public string location;
		public int status;
		}
	
	[Serializable()]
	public class PrepsJobInfo 
		{
		public string prepsNodeName;
		public ArrayList prepsJobs;
		public int status;
		}
	

	/// <summary>
	/// Each array holds one entry per node of that kind in the workflow named by wfName; any of
	/// them may be null when nothing was collected.
	/// </summary>
	[Serializable()]
	public class WFSummaryInfo
	{
		public string wfName;
		public ExternalProcessInfo epNodeInfo;
		public WFHotFolderInfo[] wfHotFolderInfo;
		public PrintNodeInfo[] printNodeInfo;
		public SaveNodeInfo[] saveNodeInfo;
		public JDFExportNodeInfo[] jdfExportInfo;
		public ColorProfileInfo[] colorProfileInfo;
		public PreflightProfileInfo[] preflightProfileInfo;
		public WatermarksImageInfo[] waterMarksImageInfo;
		public PressmarksImageInfo[] pressMarksImageInfo;
		public ConvertNodeInfo[] convertNodeInfo;
		public OptimizeProfileInfo[] optimizeProfileInfo;
		public PrepsJobInfo[] prepsJobInfo;		
	}


    [Serializable()]
    public class JobStepInfo
        {
        public int stepNumber;
        public ProcessType processType;
        public string stepConfiguration;
        public string jdfNodeId;
        public Uri[] inputWfFiles;

        public JobStepInfo(int id,
                            string conf)
            {
            stepNumber = id;
            // Constructors without a ProcessType argument set Unknown, so code reading processType
            // must allow for it.
            processType = ProcessType.Unknown;
            stepConfiguration = conf;
            }

        public JobStepInfo(int id, string conf, string jdfNodeId)
            {
            stepNumber = id;
            processType = ProcessType.Unknown;
            stepConfiguration = conf;
            this.jdfNodeId = jdfNodeId;
            }

        public JobStepInfo(int id,
                            ProcessType pType,
                            string conf)
            {
            stepNumber = id;
            processType = pType;
            stepConfiguration = conf;
            }

        public JobStepInfo(int id, string conf, Uri[] inputWfFiles)
            {
            stepNumber = id;
            processType = ProcessType.Unknown;
            stepConfiguration = conf;

            //Copy over the inputs.
            this.inputWfFiles = (Uri[])Array.CreateInstance(typeof(Uri), inputWfFiles.Length);
            inputWfFiles.CopyTo(this.inputWfFiles, 0);
            }

        public JobStepInfo(int id, string conf, string jdfNodeId, Uri[] inputWfFiles)
            {
            stepNumber = id;
            processType = ProcessType.Unknown;
            stepConfiguration = conf;
            this.jdfNodeId = jdfNodeId;

            //Copy over the inputs.
            this.inputWfFiles = (Uri[])Array.CreateInstance(typeof(Uri), inputWfFiles.Length);
            inputWfFiles.CopyTo(this.inputWfFiles, 0);
            }


        public JobStepInfo(int id, ProcessType pType, string conf, Uri[] inputWfFiles)
            {
            stepNumber = id;
            processType = pType;
            stepConfiguration = conf;

            //Copy over the inputs.
            this.inputWfFiles = (Uri[])Array.CreateInstance(typeof(Uri), inputWfFiles.Length);
            inputWfFiles.CopyTo(this.inputWfFiles, 0);
            }

        public JobStepInfo(JobStepInfo original)
            {
            stepNumber = original.stepNumber;
            processType = original.processType;
            stepConfiguration = original.stepConfiguration;
            jdfNodeId = original.jdfNodeId;
            // The Uri array is shared with the original, not copied, so changes to the elements of
            // one instance show up in the other. The other constructors copy the array instead.
            inputWfFiles = original.inputWfFiles;
            }
        }


    [Serializable()]
    public class JobScheduleInfo
        {
        public FrequencyType jobFreq;
        public DateTime nextRuntime;
        public int stepNumber;

        public JobScheduleInfo(FrequencyType freq,
                            DateTime runtime)
            {
            jobFreq = freq;
            nextRuntime = runtime;
            // Defaults to the first step when no step number is given; step numbering therefore
            // starts at 1 here.
            stepNumber = 1;
            }

        public JobScheduleInfo(FrequencyType freq,
                            DateTime runtime,
                            int stepNum)
            {
            jobFreq = freq;
            nextRuntime = runtime;
            stepNumber = stepNum;
            }
        }


    public class Output
        {
        public static void WriteLine(String s)
            {
            // The prefix carries the managed thread id so interleaved lines from concurrent
            // threads can be told apart in console output.
            String s2 = string.Format("Thread-{0}: [WFDBCommon]: {1}", System.Threading.Thread.CurrentThread.ManagedThreadId, s);
            Console.WriteLine(s2);
            }
        }

    }

/*
 * Loads the server's class schema. It POSTs a PROPFIND request for "schemata" to the server named
 * in the context's DSCredentials and sends the authentication cookie with it. The XML reply fills
 * ObjectClasses, keyed by display name, where each class holds its properties keyed by internal
 * name, and it also sets Version. Synchronize calls InternalSynchronize up to five times.
 * InternalSynchronize only refetches when the schema has never been loaded or the last load is
 * more than ten minutes old. The cookie, ObjectClasses and the last-load time are shared state,
 * changed under a lock on the instance.
 */
#region Using Directives
using System;
using System.Net;
using System.Xml;
using System.Text;
using System.IO;
using obrefen.dgpcmncs.core.diagnostics; 
using Obrefen.CalveLor.Rms.DS.Xml;
using Obrefen.CalveLor.Rms.Net;
#endregion

namespace Obrefen.CalveLor.Rms.DS
{
	public class DSSchema : RepositoryObject
	{
		#region Ctors
		/// <summary>
		/// Leaves Context unset; Context must be assigned before Synchronize, which reads its
		/// Credentials and NetworkSettings.
		/// </summary>
		public DSSchema() 
			: base()
		{
			CommonLogger.TraceEntry(
				this.GetType().FullName, 
				"DSSchema"
			);
			CommonLogger.TraceExit(
				this.GetType().FullName, 
				"DSSchema"
			);
		}

		/// <summary>
		/// A supplied cookie is used as is, so the first synchronization skips authentication.
		/// </summary>
		public DSSchema(RepositoryContext context, Cookie authCookie)
			: base()
		{
			this.Context = context;
			AuthenticationCookie = authCookie;
		}
		#endregion

		#region Properties
		private Cookie _authCookie;
		public Cookie AuthenticationCookie 
		{
			get 
			{
				return _authCookie;
			}

			set 
			{
				_authCookie = value;
			}
		}

		private ObjectClassDictionary _objectClasses;
		public ObjectClassDictionary ObjectClasses 
		{
			get 
			{
				return _objectClasses;
			}

			set 
			{
				_objectClasses = value;
			}
		}
		
		private string _version;
		public string Version 
		{
			get 
			{
				return _version;
			}

			set 
			{
				_version = value;
			}
		}

		/// <summary>
		/// TimeSpan.Zero means no successful load yet, which forces a fetch on the next call.
		/// </summary>
		private TimeSpan _lastSynchTime = TimeSpan.Zero;
		#endregion

		#region Methods
		private void InternalSynchronize()
		{
			// The lock serializes refreshes. A caller that waits behind a successful refresh then
			// finds a fresh timestamp and returns without fetching.
			lock(this)
			{				
				CommonLogger.TraceEntry(
					this.GetType().FullName, 
					"InternalSynchronize"
				);
				bool needUpdate = false;
				if (_lastSynchTime == TimeSpan.Zero)
				{
                    needUpdate = true;
				}
				else
				{
					// Local clock ticks are turned into a TimeSpan for the comparison. A last load
					// at 10:00 and a call at 10:11 give 660000 ms, which is above 600000, so the
					// schema refreshes. At exactly 10:10 it does not.
					TimeSpan currentSynchTime = TimeSpan.FromTicks(DateTime.Now.Ticks);
					TimeSpan span = currentSynchTime - _lastSynchTime;
					if (span.TotalMilliseconds > (1000 * 600 ))	//10 minutes
					{
						needUpdate = true;
					}
				}
				if (needUpdate)
				{
					// Clearing ObjectClasses here means it stays null if the request or the
					// parsing throws.
					ObjectClasses = null;
					Stream writerStm = null;
					Stream readerStm = null;
					string uri = null;
					HttpWebRequest webReq = null;
					HttpWebResponse webResp = null;
					StringBuilder xmlMsg = null;
					XmlDocument xmlDoc = null;
					try
					{
						// The cookie is obtained when missing and reused until a refresh fails. This
						// cast throws if the credentials are not DSCredentials.
						if (AuthenticationCookie == null)
						{
							AuthenticationCookie = 
								DSAuthenticator.AuthenticateUser(
									(DSCredentials)Context.Credentials, 
									Context.NetworkSettings
								);
						}


						DSCredentials dsCredentials = 
							Context.Credentials as DSCredentials;

						uri = string.Format("{0}/dsweb/PROPFIND/Server", 
							dsCredentials.Server);
						xmlMsg = new StringBuilder();
						xmlMsg.Append("<?xml version=\"1.0\"?>");
						xmlMsg.Append("<propfind>");
						xmlMsg.Append("<prop>");
						xmlMsg.Append("<schemata />");
						xmlMsg.Append("</prop>");
						xmlMsg.Append("</propfind>");
						byte[] writerBffr = 
							Encoding.UTF8.GetBytes(xmlMsg.ToString());
					
						webReq = (HttpWebRequest)WebRequest.Create(uri);
						webReq.UserAgent = "dsaxess/special";
						webReq.Timeout = (int)Context.NetworkSettings.IOTimeout;
						webReq.Method = "POST";
						webReq.ContentType = "text/xml";
						webReq.Accept = "*/*, text/xml";
						webReq.ContentLength = writerBffr.Length;
						if (webReq.CookieContainer == null)
						{
							webReq.CookieContainer = new CookieContainer();
						}
						webReq.CookieContainer.Add(AuthenticationCookie);
						if (Context.NetworkSettings.ProxyAddress != null && 
							Context.NetworkSettings.ProxyAddress.Length > 0)
						{
							// The second argument turns on local-address bypass for the proxy
							// built from address and port.
							webReq.Proxy = new WebProxy(
								(string.Format("{0}:{1}",
								Context.NetworkSettings.ProxyAddress,
								Context.NetworkSettings.ProxyPort)), true);
						}
                        else
                        {
                            // A null proxy sends the request directly instead of through the
                            // system default proxy.
                            webReq.Proxy = null;
                        }
						writerStm = webReq.GetRequestStream();
						writerStm.Write(writerBffr, 0, writerBffr.Length);
						writerStm.Flush();
						webResp = (HttpWebResponse)webReq.GetResponse();
						// HttpWebRequest.GetResponse already throws WebException for error
						// statuses, and the general catch below wraps those. This check raises a
						// DSException carrying the status and its enum name.
						if (!HttpStatus.IsSuccessful(webResp.StatusCode))
						{
							throw ExceptionFactory.Instance.CreateDSException(
								ErrorCode.ExceptionHttpStatusCode,
								webResp.StatusCode,
								Enum.GetName(
									typeof(HttpStatusCode), 
									webResp.StatusCode
								)
							);
						}
						xmlDoc = new XmlDocument();
						xmlDoc.Load(webResp.GetResponseStream());				
					
						// GetElementsByTagName matches propstat elements at any depth. When
						// several carry a version, the last one wins.
						XmlNodeList nodeList = 
							xmlDoc.GetElementsByTagName("propstat");
						if(ObjectClasses == null)
						{
							ObjectClasses = new ObjectClassDictionary();
						}
						foreach (XmlNode propStatNode in nodeList)
						{
							XmlNode propNode = propStatNode["prop"];
							if (propNode != null)
							{
								XmlNode schemataNode = propNode["schemata"];
								if (schemataNode != null)
								{
									XmlNode versionNode = schemataNode["schemata_version"];
									if (
										versionNode != null && 
										versionNode.FirstChild != null)
									{
										Version = versionNode.FirstChild.Value;
									}

									XmlNodeList nodeChildNodes = schemataNode.ChildNodes;
									if (nodeChildNodes != null)
									{
										foreach(XmlNode classSchemaNode in nodeChildNodes)
										{
											if (classSchemaNode.Name == "classschema")
											{
												ObjectClass objectClass = 
													new ObjectClass();
                        
												XmlAttribute nameAttribute = 
													classSchemaNode.Attributes["name"];
												if (nameAttribute != null)
												{
													objectClass.InternalName = 
														nameAttribute.Value;
													objectClass.DisplayName =
														nameAttribute.Value;
												}

												XmlNode baseClassNode = 
													classSchemaNode["base_class"];
												if (baseClassNode != null)
												{
													objectClass.BaseClass = 
														baseClassNode.FirstChild.Value;
												}

												if(objectClass.Properties == null)
												{
													objectClass.Properties = 
														new ObjectClassPropertyDictionary();
												}

												XmlNodeList classSchemaNodeChilds = 
													classSchemaNode.ChildNodes;
												foreach(XmlNode propschemaNode in classSchemaNodeChilds) 
												{
													if (propschemaNode.Name == "propschema")
													{
														ObjectClassProperty objectClassProperty = 
															new ObjectClassProperty();
														XmlNode propSchemaNameNode = propschemaNode["name"];
														if (propSchemaNameNode != null)
														{
															objectClassProperty.InternalName = 
																propSchemaNameNode.FirstChild.Value;
															objectClassProperty.DisplayName =
																propSchemaNameNode.FirstChild.Value;
														}

														XmlNode propSchemaTypeNode = 
															propschemaNode["type"];
														if (propSchemaTypeNode != null)
														{
															objectClassProperty.Type =
																propSchemaTypeNode.FirstChild.Value;
														}

														XmlNode propSchemaDescriptionNode = 
															propschemaNode["help"];
														if (
															propSchemaDescriptionNode != null &&
															propSchemaDescriptionNode.FirstChild != null
															)
														{
															objectClassProperty.Description =
																propSchemaDescriptionNode.FirstChild.Value;
														}

														XmlNode propSchemaIsReadOnly = 
															propschemaNode["read_only"];
														// The presence of a read_only element alone marks
														// the property read-only, whatever it contains.
														if (propSchemaIsReadOnly != null)
														{
															objectClassProperty.IsReadOnly = true;
														}

														objectClass.Properties.Add(
															objectClassProperty.InternalName,
															objectClassProperty);
													}
												}
												ObjectClasses.Add(
													objectClass.DisplayName, 
													objectClass);
											}
										}
										// The timestamp is set only after a schemata element's
										// children were processed. A reply without schemata leaves
										// it unchanged, so the next call fetches again.
										_lastSynchTime = TimeSpan.FromTicks(DateTime.Now.Ticks);
									}
								}
							}
						}
						CommonLogger.TraceExit(
							this.GetType().FullName, 
							"InternalSynchronize"
						);
					} 
					catch (DSException dse) 
					{
						CommonLogger.TraceExit(dse.Message);
						// Dropping the cookie makes the next attempt authenticate again. The bare
						// throw keeps the original DSException.
						AuthenticationCookie = null;
						throw;
					}
					catch (Exception e) 
					{						
						// Any other failure also drops the cookie and is wrapped in a DSException,
						// whose constructor logs the inner chain.
						AuthenticationCookie = null;
						throw new DSException (e);
					}
					finally 
					{
						if (writerStm != null) 
						{
							writerStm.Close();
						}

						if (readerStm != null) 
						{
							readerStm.Close();
						}						

						if (webResp != null) 
						{
							webResp.Close();
						}
					}
				} 
			}// Class Lock
		}

		/// <summary>
		/// Synchronize the Object Properties with the Object class.
		/// </summary>
		public void Synchronize() 
		{
			// Retries happen right away with no delay. Each failure is logged as a warning with
			// its message and stack trace. After five failures a DSException with
			// ExceptionDSSynchronizationFailed and the retry count is thrown.
			int RetryCount = 5;
			int NumTries = 0;
			bool IsSynchronized = false;
			while (!IsSynchronized && NumTries != RetryCount)
			{
				try 
				{
					NumTries++;
					InternalSynchronize();
					IsSynchronized = true;
				}
				catch (Exception e)
				{
					CommonLogger.LogWarn(
						null, 
						string.Format("{0}\n{1}", e.Message,e.StackTrace)
					);
				}
			}
			if (!IsSynchronized)
			{
				throw ExceptionFactory.Instance.CreateDSException(
					ErrorCode.ExceptionDSSynchronizationFailed,
					RetryCount
				);
			}
		}
		#endregion
	}
}

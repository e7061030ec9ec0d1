namespace Obrefen.CalveLor.Rms.RepositoryService
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.IO;
    using System.Text;

    using Obrefen.CalveLor.Services;
    using Obrefen.CalveLor.Services.Client;

	using obrefen.dgpcmncs.core.diagnostics;

    /// <summary>
    /// <para>This class is a helper class and contains a number of useful methods used by the
    /// Repository Service and the Administration Service.</para>
    /// </summary>
    public sealed class RepositoryServiceHelper
    {
        /// <summary>
        /// <para>Constructor</para>
        /// <para>Note that this is a sealed class and there should never be instances of
        /// this class. Hence the private constructor.</para>
        /// </summary>
        private RepositoryServiceHelper()
        {
        }

		/// <summary>
		/// <para>Builds a ReturnStatus out of the exception</para>
		/// </summary>
		/// 
		/// <param name="exceptionLog">The exception log.</param>
		/// <param name="ex">The exception.</param>
		/// 
		/// <returns>A <see cref="ReturnStatusType"/> containing the encapsulated exception.</returns>
        public static ReturnStatusType BuildReturnStatus(string exceptionLog, Exception ex)
        {
			// Check if we are tracing
			if (CommonLogger.IsTracing())
			{
				// Trace the entry
				CommonLogger.TraceEntry(
					string.Format(
					CultureInfo.CurrentCulture,
					"Exception Log = {0}",
					exceptionLog));
			}

            // Any failure while building the reply is logged and answered with RmsUnknownException
            // carrying only the new exception's message, so this method itself does not throw to
            // the web method.
            try
            {
                // A null exception still yields a reply, with the log text as the detailed
                // message.
                if (ex == null)
                {
                    // Trace the exit
                    CommonLogger.TraceExit();
				
                    return BuildReturnStatus(RepositoryServiceErrorCode.RmsUnknownException, exceptionLog);
                }

                // The message and stack trace are built from the whole InnerException chain,
                // outermost first. For example, an outer "A" wrapping "B" gives "A-> B", then a
                // new line, then both stack traces joined by "-> ".
                StringBuilder message = new StringBuilder(ex.Message);
                StringBuilder stackTrace = new StringBuilder(ex.StackTrace);

                for (Exception innerException = ex.InnerException; innerException != null; innerException = innerException.InnerException)
                {
                    message.Append("-> ");
                    message.Append(innerException.Message);
                    stackTrace.Append(Environment.NewLine);
                    stackTrace.Append("-> ");
                    stackTrace.Append(innerException.StackTrace);
                }

                message.Append(Environment.NewLine + stackTrace);

                RepositoryServiceErrorCode rscode = RepositoryServiceErrorCode.RmsUnknownException;

                // The exception kinds are tested in order: RepositoryServiceException,
                // ConnectorException, NotSupportedException, NotImplementedException, and then
                // anything else.
                RepositoryServiceException rsexception = ex as RepositoryServiceException;

                if (rsexception != null)
                {
                    // A RepositoryServiceException with a non-empty message keeps that message as
                    // the error message. With an empty message, only its code is kept, and the
                    // reply is built at the end from the localized text for that code.
                    if (rsexception.Message != null && rsexception.Message.Length > 0)
                    {
                        ReturnStatusType ret = new ReturnStatusType();
                        ret.STATUS_CODE = rsexception.GetRepositoryServiceErrorCode().ToString();
                        ret.ErrorMessage = rsexception.Message;
                        ret.DetailedMessage = message.ToString();
                        LogError(ret);

                        // Trace the exit
                        CommonLogger.TraceExit();
						
                        return ret;
                    }
                    else
                    {
                        rscode = rsexception.GetRepositoryServiceErrorCode();
                    }
                }
                else
                {
                    ConnectorException conexception = ex as ConnectorException;

                    if (conexception != null)
                    {
                        ReturnStatusType ret = new ReturnStatusType();
                        ret.STATUS_CODE = conexception.GetConnectorErrorCode().ToString();

                        // An empty connector message is replaced by the localized text looked up
                        // by the connector error code string.
                        if (conexception.Message == null || conexception.Message.Length == 0)
                        {
                            Strings stringsHelper = new Strings();
                            ret.ErrorMessage = stringsHelper.GetError(ret.STATUS_CODE);
                        }
                        else
                        {
                            ret.ErrorMessage = conexception.Message;
                        }

                        ret.DetailedMessage = message.ToString();
                        LogError(ret);

                        // Trace the exit
                        CommonLogger.TraceExit();
						
                        return ret;
                    }
                    else if (ex is NotSupportedException)
                    {
                        ReturnStatusType ret = new ReturnStatusType();
                        ret.STATUS_CODE = RepositoryServiceErrorCode.RmsNotSupportedException.ToString();
                        Strings stringsHelper = new Strings();
                        ret.ErrorMessage = stringsHelper.GetError(ret.STATUS_CODE);
                        ret.DetailedMessage = message.ToString();
                        LogError(ret);

                        // Trace the exit
                        CommonLogger.TraceExit();
						
                        return ret;
                    }
                    else if (ex is NotImplementedException)
                    {
                        ReturnStatusType ret = new ReturnStatusType();
                        ret.STATUS_CODE = RepositoryServiceErrorCode.RmsNotImplementedException.ToString();
                        Strings stringsHelper = new Strings();
                        ret.ErrorMessage = stringsHelper.GetError(ret.STATUS_CODE);
                        ret.DetailedMessage = message.ToString();
                        LogError(ret);

                        // Trace the exit
                        CommonLogger.TraceExit();
						
                        return ret;
                    }
                    else
                    {
                        // For all other exception types, the status code stays
                        // RmsUnknownException.
                        if (CommonLogger.IsLogging())
                        {
                            CommonLogger.LogException(
                                -2,
                                null, null,
                                rscode.ToString(), message.ToString());
                        }

                        // Trace the exit
                        CommonLogger.TraceExit();
                        return BuildReturnStatus(rscode, message.ToString());
                    }
                }

                // Trace the exit
                CommonLogger.TraceExit();
                // This is reached only by a RepositoryServiceException with an empty message.
                return BuildReturnStatus(rscode, message.ToString());
            }
            catch (Exception e)
            {
				CommonLogger.LogException(
					"Obrefen.CalveLor.Rms.RepositoryService.RepositoryServiceHelper",
					"BuildReturnStatus",
					"RMS.SERVER.BUILDRETURNSTATUS",
					e.Message);

                // The code overload is used here so the catch never recurses back into this
                // exception overload.
                return BuildReturnStatus(RepositoryServiceErrorCode.RmsUnknownException, e.Message);
            }
        }

		/// <summary>
		/// <para>Builds a ReturnStatus based on the RepositoryServiceErrorCode.</para>
		/// </summary>
		/// 
		/// <param name="statusCode">The status code.</param>
		/// 
		/// <returns>A <see cref="ReturnStatusType"/> containing the error message.</returns>
		public static ReturnStatusType BuildReturnStatus(RepositoryServiceErrorCode statusCode)
		{
			// Check if we are tracing
			if (CommonLogger.IsTracing())
			{
				// Trace the entry
				CommonLogger.TraceEntry(
					string.Format(
					CultureInfo.CurrentCulture,
					"Status Code = {0}",
					statusCode.ToString()));
			}

			// This is the same as the two-argument overload with an empty detailed message.
			try
			{
				return BuildReturnStatus(statusCode, string.Empty);
			}
			finally
			{
				// Trace the exit
				CommonLogger.TraceExit();
			}
		}

		/// <summary>
		/// <para>Builds a ReturnStatus based on the RepositoryServiceErrorCode.</para>
		/// </summary>
		/// 
		/// <param name="statusCode">The status code.</param>
		/// <param name="message">Detailed message containing exception message.</param>
		/// 
		/// <returns>A <see cref="ReturnStatusType"/> containing the error message.</returns>
		public static ReturnStatusType BuildReturnStatus(RepositoryServiceErrorCode statusCode, string message)
        {
			// Check if we are tracing
			if (CommonLogger.IsTracing())
			{
				// Trace the entry
				CommonLogger.TraceEntry(
					string.Format(
					CultureInfo.CurrentCulture,
					"Status Code = {0}, Message = {1}",
					statusCode.ToString(), message));
			}

			try
			{
				ReturnStatusType ret = new ReturnStatusType();
				ret.STATUS_CODE = statusCode.ToString();
				Strings stringsHelper = new Strings();
				ret.ErrorMessage = stringsHelper.GetError(ret.STATUS_CODE);
				ret.DetailedMessage = message;

				// Success and chunked-data codes are not errors, so only the other codes are
				// written to the error log.
				switch (statusCode)
				{
					case RepositoryServiceErrorCode.RmsNoErrors:
					case RepositoryServiceErrorCode.RmsChunkedData:
						break; // The no error situation doesn't get logged
					default:
						LogError(ret);
						break;
				}

				return ret;
			}
			finally
			{
				// Trace the exit
				CommonLogger.TraceExit();
			}
		}

		/// <summary>
		/// Returns the connector specified in the input target DMS
		/// </summary>
		/// 
		/// <param name="connectorList">Ab arraylist of all connectors</param>
		/// <param name="targetDms">Requested dms connector</param>
		/// <param name="checkAuthentication">Flag to check if the connector has been authenticated</param>
		/// 
		/// <returns>The requested connector.</returns>
		public static Connector GetConnector(ArrayList connectorList, string targetDms, bool checkAuthentication)
		{
			CommonLogger.TraceEntry();

			try
			{
				// A null list is treated as empty, so it ends in the invalid-target exception.
				for (int i = 0; connectorList != null && i < connectorList.Count; i++)
				{
					// The match is an exact, case-sensitive name comparison, and the first
					// connector with that name wins.
					if (((Connector) connectorList[i]).Name == targetDms)
					{
						// Authentication is checked only on the matching connector, and only when
						// the caller asks for it.
						if (checkAuthentication)
						{
							// The connector should have been authenticated by connect. So throw exception if not authenticated
							if (!((Connector) connectorList[i]).IsAuthenticated)
							{
								Strings stringsHelper = new Strings();
								string msgNotAuthenticated = stringsHelper.GetError(RepositoryServiceErrorCode.RmsNotAuthenticated.ToString());
								throw new RepositoryServiceException(RepositoryServiceErrorCode.RmsNotAuthenticated, msgNotAuthenticated);
							}
						}

						return (Connector) connectorList[i];
					}
				}

				Strings stringsHelper2 = new Strings();

				string msgInvalidDmsSystem = stringsHelper2.GetError(RepositoryServiceErrorCode.RmsInvalidDmsTarget.ToString());
				// The localized message is used as a format string with the requested target name
				// as {0}.
				throw new RepositoryServiceException(
					(RepositoryServiceErrorCode) RepositoryServiceErrorCode.RmsInvalidDmsTarget,
					string.Format(
						CultureInfo.CurrentCulture,
						msgInvalidDmsSystem,
						targetDms));
			}
			finally
			{
				// Trace the exit
				CommonLogger.TraceExit();
			}
		}

        /// <summary>
        /// <para>Gets an array of FolderDocumentType types out of a collection of 
        /// repository objects.</para>
        /// </summary>
        /// 
        /// <param name="repositoryObjects">An IEnumerable containg all the repository
        /// objects to return.</param>
        /// <param name="attributes">Requested attributes for each listing - may be null.</param>
        /// 
        /// <returns>An array of FolderDocumentType objects.</returns>
        public static FolderDocumentType[] GetFolderDocumentList(IList repositoryObjects, AttributeEntry[] attributes)
        {
			// Trace the entry
			CommonLogger.TraceEntry();

			try
			{
				// A null list gives an empty array, not null.
				if (repositoryObjects != null)
				{
					FolderDocumentType[] folderDocumentList = new FolderDocumentType[repositoryObjects.Count];

					for (int counter = 0; counter < repositoryObjects.Count; counter++)
					{
						// ListingObject is tried before RepositoryObject. Any other element type
						// throws, so no slot in the result is left null.
						ListingObject listing = repositoryObjects[counter] as ListingObject;

						if (listing != null)
						{
							folderDocumentList[counter] = new FolderDocumentType();
							folderDocumentList[counter].OBJECT_ID = listing.ID;
							folderDocumentList[counter].ParentID = listing.ParentID;
							folderDocumentList[counter].Type = listing.IsContainer ? ListingTypes.Folder : ListingTypes.File;
							folderDocumentList[counter].Name = listing.ActualName;
							// Attributes come from the object's own collection, and no connector
							// call is made.
							folderDocumentList[counter].Attributes = GetObjectAttributeList(listing.Attributes, attributes);

							if (CommonLogger.IsLogging())
							{
								CommonLogger.LogDebug(
									string.Format(CultureInfo.CurrentCulture,
									"{0}-{1}-{2}-{3}", listing.ID, listing.ParentID, listing.ActualName, listing.IsContainer));
							}
						}
						else
						{
							RepositoryObject ro = repositoryObjects[counter] as RepositoryObject;
												
							if (ro != null)
							{							
								folderDocumentList[counter] = new FolderDocumentType();
								folderDocumentList[counter].OBJECT_ID = ro.ID;
								folderDocumentList[counter].ParentID = ro.ParentID;
								folderDocumentList[counter].Type = ro.IsContainer ? ListingTypes.Folder : ListingTypes.File;
								folderDocumentList[counter].Name = ro.ActualName;
								folderDocumentList[counter].Attributes = GetObjectAttributeList(ro.Attributes, attributes);
								
								if (CommonLogger.IsLogging())
								{
									CommonLogger.LogDebug(
										string.Format(CultureInfo.CurrentCulture,
										"{0}-{1}-{2}-{3}", ro.ID, ro.ParentID, ro.ActualName, ro.IsContainer));
								}							
							}
							else
							{
								Strings stringsHelper = new Strings();
								string msg = stringsHelper.GetError(RepositoryServiceErrorCode.RmsUnsupportedListingObjectType.ToString());
								throw new RepositoryServiceException(
									(RepositoryServiceErrorCode) RepositoryServiceErrorCode.RmsUnsupportedListingObjectType,
									string.Format(
										CultureInfo.CurrentCulture,
										msg,
										repositoryObjects[counter].GetType()));
							}
						}
					}

					return folderDocumentList;
				}

				return new FolderDocumentType[0];
			}
			finally
			{
				// Trace the exit
				CommonLogger.TraceExit();
			}
		}

        /// <summary>
        /// <para>Gets an array of FolderDocumentType types out of a collection of 
        /// repository objects.</para>
        /// </summary>
        /// 
        /// <param name="repositoryObjects">An IEnumerable containg all the repository
        /// objects to return.</param>
		/// <param name="connector">A ref to the DMS Connector.</param>
        /// <param name="attributes">Requested attributes for each listing - may be null.</param>
        /// 
        /// <returns>An array of FolderDocumentType objects.</returns>
        public static FolderDocumentType[] GetFolderDocumentList(IList repositoryObjects, Connector connector, AttributeEntry[] attributes)
        {
			// Trace the entry
			CommonLogger.TraceEntry();

			try
			{
				// Both the connector and the list must be non-null, otherwise an empty array is
				// returned.
				if (connector != null && repositoryObjects != null)
				{
					FolderDocumentType[] folderDocumentList = new FolderDocumentType[repositoryObjects.Count];

					// This is built once from the requested entries and reused for every object's
					// connector query.
					AttributeCollection attributeCollection = null;

					if (attributes != null)
					{
						attributeCollection = ConvertToAttributeCollection(attributes);
					}
					
					for (int counter = 0; counter < repositoryObjects.Count; counter++)
					{
						ListingObject listing = repositoryObjects[counter] as ListingObject;

						if (listing != null)
						{
							folderDocumentList[counter] = new FolderDocumentType();
							folderDocumentList[counter].OBJECT_ID = listing.ID;
							folderDocumentList[counter].ParentID = listing.ParentID;
							folderDocumentList[counter].Type = listing.IsContainer ? ListingTypes.Folder : ListingTypes.File;
							folderDocumentList[counter].Name = listing.ActualName;

							if (CommonLogger.IsLogging())
							{
								CommonLogger.LogDebug(
									string.Format(CultureInfo.CurrentCulture,
									"{0}-{1}-{2}-{3}", listing.ID, listing.ParentID, listing.ActualName, listing.IsContainer));
							}
						}
						else
						{
							RepositoryObject ro = repositoryObjects[counter] as RepositoryObject;
												
							if (ro != null)
							{							
								folderDocumentList[counter] = new FolderDocumentType();
								folderDocumentList[counter].OBJECT_ID = ro.ID;
								folderDocumentList[counter].ParentID = ro.ParentID;
								folderDocumentList[counter].Type = ro.IsContainer ? ListingTypes.Folder : ListingTypes.File;
								folderDocumentList[counter].Name = ro.ActualName;
								
								if (CommonLogger.IsLogging())
								{
									CommonLogger.LogDebug(
										string.Format(CultureInfo.CurrentCulture,
										"{0}-{1}-{2}-{3}", ro.ID, ro.ParentID, ro.ActualName, ro.IsContainer));
								}							
							}
							else
							{
								Strings stringsHelper = new Strings();
								string msg = stringsHelper.GetError(RepositoryServiceErrorCode.RmsUnsupportedListingObjectType.ToString());
								throw new RepositoryServiceException(
									(RepositoryServiceErrorCode) RepositoryServiceErrorCode.RmsUnsupportedListingObjectType,
									string.Format(
										CultureInfo.CurrentCulture,
										msg,
										repositoryObjects[counter].GetType()));
							}
						}

						// Attributes are fetched only when some were requested. That is one
						// connector call per object, keyed by the OBJECT_ID just set. With no
						// request, Attributes stays unset.
						if (attributeCollection != null)
						{
							AttributeCollection ac = connector.GetObjectAttributes(folderDocumentList[counter].OBJECT_ID, attributeCollection);
							folderDocumentList[counter].Attributes = GetObjectAttributeList(ac, attributes);
						}
					}

					return folderDocumentList;
				}

				return new FolderDocumentType[0];
			}
			finally
			{
				// Trace the exit
				CommonLogger.TraceExit();
			}
		}

		/// <summary>
		/// <para>Returns an array of AttributeEntries.</para>
		/// <para>If the attributesRequested array is null or empty, all the attributes from the AttributeCollection are moved to the array.</para>
		/// <para>Else, if any attribute from the attributesRequested array cannot be found in the AttributeCollection, then an entry is made in the
		/// returned array, with the Value attribute set to string.Empty. The ActualName and the DisplayName attributes are copied from the requested
		/// attribute and the Type attribute is set to AttributeType.String. The attribute's Origin attribute is also set to DmsSystem</para>
		/// </summary>
		/// 
		/// <param name="attributeCollection">The document attributes</param>
		/// <param name="attributesRequested">The attributes that need to be returned from the document attributes list</param>
		/// 
		/// <returns>Array of AttributeEntries</returns>
		public static AttributeEntry[] GetObjectAttributeList(AttributeCollection attributeCollection, AttributeEntry[] attributesRequested)
		{
			// Trace the entry
			CommonLogger.TraceEntry("Obrefen.CalveLor.Rms.RepositoryService.RepositoryServiceHelper", "GetObjectAttributeList");

			// A null collection returns null rather than an empty array. Callers store that as the
			// Attributes value.
			if (attributeCollection != null)
			{
				AttributeEntry[] attributes;

				// With requested names, the result has exactly one entry per request, in request
				// order. Without them, it has every attribute in collection order.
				if (attributesRequested != null && attributesRequested.Length > 0)
				{
					attributes = new AttributeEntry[attributesRequested.Length];

					int i = 0;

					for (int counter = 0; counter < attributesRequested.Length; counter++)
					{
						try
						{
							// A requested name that is not found is handled only through the
							// NullReferenceException catch below. No other exception from the
							// lookup is caught.
							attributes[i] = attributeCollection[attributesRequested[counter].ActualName];
						}
						catch (NullReferenceException)
						{
							// The requested entry itself is placed in the result and its fields
							// are overwritten. It becomes an empty, read-only string attribute
							// marked as coming from the DMS.
							attributes[i] = attributesRequested[counter];
							attributes[i].Value = string.Empty;
							attributes[i].Editable = false;
							if (attributes[i].DisplayName == null || attributes[i].DisplayName.Length == 0)
							{
								// A missing display name is looked up as a localized string keyed
								// by the actual name, and an empty string is used when there is
								// none.
								Strings stringsHelper = new Strings();
								string displayName = stringsHelper.GetString(attributes[i].ActualName);

								if (displayName != null)
								{
									attributes[i].DisplayName = displayName;
								}
								else
								{
									attributes[i].DisplayName = string.Empty;
								}

							}
							attributes[i].Type = AttributeType.String;
							attributes[i].Origin = AttributeOrigin.DmsSystem;
						}

						// i always equals counter. Every request fills exactly one slot, whether
						// it was found or not.
						i++;
					}
				}
				else
				{
					// A collection with zero entries gives an empty array here, not null.
					attributes = new AttributeEntry[attributeCollection.Count];
					int counter = 0;

					foreach (DictionaryEntry attributeEntry in attributeCollection)
					{
						attributes[counter++] = (AttributeEntry) attributeEntry.Value;
					}
				}

				// Trace the exit
				CommonLogger.TraceExit("Obrefen.CalveLor.Rms.RepositoryService.RepositoryServiceHelper", "GetObjectAttributeList");

				return attributes;
			}
			else
			{
				// Trace the exit
				CommonLogger.TraceExit("Obrefen.CalveLor.Rms.RepositoryService.RepositoryServiceHelper", "GetObjectAttributeList",
					"Collection is empty.  Returning null.");
			}

			return null;
		}

		/// <summary>
		/// <para>Saves the stream in the file system.</para>
		/// </summary>
		/// 
		/// <param name="fileName">The name of the file.</param>
		/// <param name="stream">The stream containing the data.</param>
        public static void SaveFile(string fileName, Stream stream)
        {
			// Check if we are tracing
			if (CommonLogger.IsTracing())
			{
				// Trace the entry
				CommonLogger.TraceEntry(
					string.Format(
					CultureInfo.CurrentCulture,
					"File Name = {0}",
					fileName));
			}

			// The trace exit runs even when the copy fails.
			try
			{
				// Create the folder if it doesn't exist
				string directoryName = Path.GetDirectoryName(fileName);
				// Missing parent folders are created first, because FileStream does not create
				// directories.
				if (!Directory.Exists(directoryName))
				{
					Directory.CreateDirectory(directoryName);
				}

				// The data is copied in 4096-byte blocks until the reader returns 0, so the copy
				// starts from the stream's current position.
				byte[] byteBuffer = new byte[4096];
                BinaryReader binReader = new BinaryReader(stream);
                // CreateNew makes an existing file with the same name an IOException. Nothing is
                // ever overwritten.
                FileStream writer = new FileStream(fileName, FileMode.CreateNew);

                // assume we are at the beginning of the stream
                try
                {
                    int bytesRead;
                    while ((bytesRead = binReader.Read(byteBuffer, 0, byteBuffer.Length)) > 0)
                    {
                        writer.Write(byteBuffer, 0, bytesRead);
                    }
                }
                finally
                {
                    writer.Close();
                    // Closing the BinaryReader also closes the caller's stream, so the stream
                    // cannot be used after this call.
                    binReader.Close();
                }
			}
			finally
			{
				// Trace the exit
				CommonLogger.TraceExit();
			}
		}

        /// <summary>
        /// <para>Returns the list of catalog items corresponding to the input request. If the request
        /// is to obtain thumbnails, then a list of thumbnails corresponding to each file is returned in the catalogue item.
		/// It is assumed that each file has exactly one thumbnail.</para>
        /// </summary>
        /// 
		/// <param name="connector">The connector used to retrieve the renditions.</param>
		/// <param name="catalogRequest">The request - this contains the parameters based on which
		/// the renditions are retrieved.</param>
		/// <param name="catalogList">The list of files for which catalog items should be formed.
		/// This list contains objects of type ListingObject.</param>
		/// <returns>The list of catalog objects for each file.</returns>
		public static CatalogItem[] GetCatalogItems(Connector connector, CatalogRequest catalogRequest, IList catalogList)
        {
			// Trace the entry
			CommonLogger.TraceEntry();

			// Check for the connector.  If it's null, then we shouldn't be in filexfer and we cannot
			//	proceed.
			if (connector != null && catalogRequest != null && catalogList != null)
			{
				// There is one catalog item per listing, in list order. Any non-ListingObject
				// element throws before later items are filled.
				CatalogItem[] catalogItems = new CatalogItem[catalogList.Count];

				for (int counter = 0; counter < catalogItems.Length; counter++)
				{
					catalogItems[counter] = new CatalogItem();

					ListingObject listing = catalogList[counter] as ListingObject;

					if (listing == null)
					{
						Strings stringsHelper = new Strings();
						string msg = stringsHelper.GetError(RepositoryServiceErrorCode.RmsUnsupportedListingObjectType.ToString());
						throw new RepositoryServiceException(
							(RepositoryServiceErrorCode) RepositoryServiceErrorCode.RmsUnsupportedListingObjectType,
							string.Format(
								CultureInfo.CurrentCulture,
								msg,
								catalogList[counter].GetType()));
					}

					// Nexgen 2.0 changes to add a unqiue internal id for catalogs as two listings can have the same
					// name in the same repository
					// The internal catalog id is put in parentId field of the listing object
					listing.ParentID = System.Guid.NewGuid().ToString();
					
					catalogItems[counter].InternalCatalogId = listing.ParentID;
					catalogItems[counter].ID = listing.ID;
					catalogItems[counter].PathCollection = listing.PathCollection;
					AttributeCollection properties = listing.Attributes;

					catalogItems[counter].Attributes = GetObjectAttributeList(properties, catalogRequest.AttributesToReturn);

					string thumbnail = string.Empty;
					string viewableRendition = string.Empty;

					// Check to see what renditions were requested
					if (catalogRequest.GetThumbnails || catalogRequest.GetViewableRendition)
					{
						// The request flags choose the rendition kinds: thumbnail only, viewable
						// only, or All when both are set.
						RenditionTypes renditionTypes = RenditionTypes.All;

						if (catalogRequest.GetThumbnails && !catalogRequest.GetViewableRendition)
						{
							renditionTypes = RenditionTypes.Thumbnail;
						}
						else if (catalogRequest.GetViewableRendition && !catalogRequest.GetThumbnails)
						{
							renditionTypes = RenditionTypes.Viewable;
						}

						// Get the renditions
						RenditionCollection renditionCollection = connector.RetrieveDocumentRenditions(
							catalogItems[counter].ID, renditionTypes, false);

						// Check if we got any renditions
						if (renditionCollection != null)
						{
							// Check if we got a thumbnail
							foreach (object ds in renditionCollection.Keys)
							{
								// When several renditions of one kind come back, the last one seen
								// in key order wins, because each simply overwrites the name.
								if (ds != null)
								{
									// Check if this is a thumbnail, and if so, get its name for assigning to the
									// catalog item
									RenditionEntry renditionEntry = renditionCollection[ds];

									switch (renditionEntry.RenditionType)
									{
											// We found a thumbnail
										case RenditionTypes.Thumbnail:
											// Only the file name is kept, so the client gets
											// "x.jpg" from any full path.
											thumbnail = Path.GetFileName(renditionEntry.RenditionName);
											break;

											// We found a viewable
										case RenditionTypes.Viewable:
											viewableRendition = Path.GetFileName(renditionEntry.RenditionName);
											break;

										default:
											break;
									}
								}
							}
						}
					}

					// The catalog item holds at most one thumbnail, always as page 1. With no
					// thumbnail it gets an empty array, never null.
					if (thumbnail != null && thumbnail.Length > 0)
					{
						// Create the thumbnails
						ThumbnailItem[] thumbnails = new ThumbnailItem[1];

						ThumbnailItem thumbnailItem = new ThumbnailItem();
						thumbnailItem.PageNumber = 1;
						thumbnailItem.Name = thumbnail;

						thumbnails[0] = thumbnailItem;

						// Assign the thumbnails to the catalog item
						catalogItems[counter].Thumbnails = thumbnails;
					}
					else
					{
						catalogItems[counter].Thumbnails = new ThumbnailItem[0];
					}
					
					// Assign the viewable rendition to the catalog item
					catalogItems[counter].ViewableRendition = viewableRendition;
				}

				// Trace the exit
				CommonLogger.TraceExit("Obrefen.CalveLor.Rms.RepositoryService.RepositoryServiceHelper", "GetCatalogItems");

				return catalogItems;
			}

			// Trace the exit
			CommonLogger.TraceExit("Obrefen.CalveLor.Rms.RepositoryService.RepositoryServiceHelper", "GetCatalogItems",
				"Returning empty catalog");

            // A null connector, request or list gives an empty catalog instead of an exception.
            return new CatalogItem[0];
        }

        /// <summary>
        /// <para>Returns an array of rendition infos corresponding to the input request.</para>
        /// </summary>
        /// 
		/// <param name="connector">The connector used to retrieve the renditions.</param>
		/// <param name="catalogRequest">The request - this contains the parameters based on which
		/// the renditions are retrieved.</param>
		/// <param name="catalogList">The list of files for which the renditions should be obtained.
		/// This list contains objects of type ListingObject.</param>
		/// <param name="chunkLimit">The limit beyond which the file will be chunked.</param>
        /// <returns>The list of rendition infos.</returns>
		public static RenditionInfo[] GetCatalogRenditions(Connector connector, CatalogRequest catalogRequest, IList catalogList, long chunkLimit)
		{
			// Trace the entry
			CommonLogger.TraceEntry();

			// Nothing here closes the returned renditions on the chunked path. Those streams are
			// left with the ChunkedDownload.
			try
			{
				// Variables for input data
				string catalogId = null;
				// These are overwritten for every listing and used by all the renditions of that
				// listing.
				string parentFolder = null;

				// Array list to hold all info objects
				ArrayList renditionInfos = new ArrayList();

				// Iterate through the list of files submitted to get the viewables and thumbnails.
				for (int counter = 0; catalogList != null && counter < catalogList.Count; counter++)
				{
					// The type check runs before the connector and request check. An empty or null
					// list therefore returns an empty array even when the connector is null.
					ListingObject listing = catalogList[counter] as ListingObject;
					
					if (listing != null)
					{
						catalogId = listing.ID;
						parentFolder = listing.ParentID;
					}
					else
					{
						Strings stringsHelper = new Strings();
						string msg = stringsHelper.GetError(RepositoryServiceErrorCode.RmsUnsupportedListingObjectType.ToString());
						throw new RepositoryServiceException(
							(RepositoryServiceErrorCode) RepositoryServiceErrorCode.RmsUnsupportedListingObjectType,
							string.Format(
							CultureInfo.CurrentCulture,
							msg,
							catalogList[counter].GetType()));
					}

					// Check for the connector.  If it's null, then we shouldn't be in filexfer
					//	and we cannot proceed.
					if (connector == null || catalogRequest == null)
					{
						Strings stringsHelper = new Strings();
						string msg = stringsHelper.GetError(RepositoryServiceErrorCode.RmsInvalidRequest.ToString());
						throw new RepositoryServiceException(RepositoryServiceErrorCode.RmsInvalidRequest, msg);
					}

					// Check whether "thumbnails" were requested or not
					if (catalogRequest.GetThumbnails)
					{
						// Get all the thumbnails
						RenditionCollection thumbnailCollection = connector.RetrieveDocumentRenditions(catalogId, RenditionTypes.Thumbnail, true);

						// Check if we got any thumbnails
						if (thumbnailCollection != null)
						{
							// We got a thumbnail
							foreach (DictionaryEntry thumbnailEntry in thumbnailCollection)
							{
								RenditionEntry rendition = (RenditionEntry) thumbnailEntry.Value;
								
								// Renditions with an empty file name, for example a path ending in
								// a separator, or with no stream are skipped.
								string thumbnailFile = Path.GetFileName(rendition.RenditionName);

								// Check if the thumbnail's length is zero.  If so, then it could possibly be a folder
								// and we don't want to send that back
								if (thumbnailFile.Length > 0 && rendition.RenditionStream != null)
								{
									RenditionInfo renditionInfo = new RenditionInfo();
									renditionInfo.Document = new DocumentContent();
									// The returned name is the listing's ParentID joined with the
									// file name. After GetCatalogItems, that ParentID is the
									// catalog GUID.
									renditionInfo.Document.Name = Path.Combine(parentFolder, thumbnailFile);
									renditionInfo.RenditionType = RenditionTypes.Thumbnail;

									// Compress the stream if needed
									Stream stream = rendition.RenditionStream;
									// With compression on, a plain stream is zipped, and a stream
									// that is already a zip has its entry names updated with the
									// folder.
									if (catalogRequest.Compressed == true)
									{
										if (ZipUtils.IsZipStream(rendition.RenditionStream) == false)
										{
											stream = ZipUtils.ZipStreamForCatalog(rendition.RenditionStream, parentFolder, rendition.RenditionName);
										}
										else
										{
											stream = ZipUtils.UpdateZipEntryName(rendition.RenditionStream, parentFolder);
										}
									}

									// The reported size is the length after any compression, not
									// the original rendition size.
									renditionInfo.Document.Size = (uint) stream.Length;
																									
									// Check if we need to chunk and send the data
									if (stream.Length > chunkLimit)
									{
										renditionInfo.Document.IsChunked = true;
										ChunkedDownload chunkedDownload = new ChunkedDownload(stream, thumbnailFile);
										chunkedDownload.Initialize();
										renditionInfo.Document.Instance = chunkedDownload.Id;
										// The first chunk, up to 4000000 bytes from offset 0, is
										// sent inline. The client uses Instance to fetch the rest.
										renditionInfo.Document.Content = chunkedDownload.DownloadChunkedData(0, 4000000);
									}
									else
									{
										renditionInfo.Document.IsChunked = false;
										// The whole stream is read into one buffer sized to its
										// length. This path relies on Length being known.
										byte[] data = new byte[stream.Length];
										stream.Read(data, 0, data.Length);
										renditionInfo.Document.Content = data;
										stream.Close();
									}

									renditionInfos.Add(renditionInfo);
								}
							}
						}
					}

					// Check whether "viewable" was requested or not
					if (catalogRequest.GetViewableRendition)
					{
						// Get all the viewables
						RenditionCollection viewableCollection = connector.RetrieveDocumentRenditions(catalogId, RenditionTypes.Viewable, true);
						
						// Check if we got any viewables
						if (viewableCollection != null)
						{
							// We got a viewable
							foreach (DictionaryEntry viewableEntry in viewableCollection)
							{
								RenditionEntry rendition = (RenditionEntry) viewableEntry.Value;								
								
								// The file coming back could actually be a folder, so check the length
								string viewableFile = Path.GetFileName(rendition.RenditionName);

								// Check if the viewable's length is zero.  If so, then it could possibly be a folder
								// and we don't want to send that back
								if (viewableFile.Length > 0 && rendition.RenditionStream != null)
								{
									RenditionInfo renditionInfo = new RenditionInfo();
									renditionInfo.Document = new DocumentContent();
									// The naming, compression and chunking rules are the same as
									// for thumbnails above.
									renditionInfo.Document.Name = Path.Combine(parentFolder, viewableFile);
									renditionInfo.RenditionType = RenditionTypes.Viewable;

									// Compress the stream if needed
									Stream stream = rendition.RenditionStream;
									if (catalogRequest.Compressed == true)
									{
										if (ZipUtils.IsZipStream(rendition.RenditionStream) == false)
										{
											stream = ZipUtils.ZipStreamForCatalog(rendition.RenditionStream, parentFolder, rendition.RenditionName);
										}
										else
										{
											stream = ZipUtils.UpdateZipEntryName(rendition.RenditionStream, parentFolder);
										}
									}

									renditionInfo.Document.Size = (uint) stream.Length;
																									
									// Check if we need to chunk and send the data
									if (stream.Length > chunkLimit)
									{
										renditionInfo.Document.IsChunked = true;
										ChunkedDownload chunkedDownload = new ChunkedDownload(stream, viewableFile);
										chunkedDownload.Initialize();
										renditionInfo.Document.Instance = chunkedDownload.Id;
										renditionInfo.Document.Content = chunkedDownload.DownloadChunkedData(0, 4000000);
									}
									else
									{
										renditionInfo.Document.IsChunked = false;
										byte[] data = new byte[stream.Length];
										stream.Read(data, 0, data.Length);
										renditionInfo.Document.Content = data;
										stream.Close();
									}

									renditionInfos.Add(renditionInfo);
								}
							}
						}
					}					
				}

				// Return the array back    
				return (RenditionInfo[]) renditionInfos.ToArray(typeof (RenditionInfo));
			}
			finally
			{
				// Trace the exit
				CommonLogger.TraceExit();
			}
		}

        /// <summary>
        /// <para>Converts a list of attribute entries into an attribute collection</para>
        /// </summary>
        /// 
		/// <param name="attributes">The list of attributes to convert to an attribute collection.</param>
		/// <returns> The attribute collection containing all attributes.</returns>
		public static AttributeCollection ConvertToAttributeCollection(AttributeEntry[] attributes)
        {
			// Trace the entry
			CommonLogger.TraceEntry();
			
			try
			{
				AttributeCollection attributeCollection = new AttributeCollection();

				// A null array gives an empty collection, not null.
				if (attributes != null)
				{
					for (int counter = 0; counter < attributes.Length; counter++)
					{
						attributeCollection.Add(attributes[counter]);
					}
				}

				return attributeCollection;
			}
			finally
			{
				// Trace the exit
				CommonLogger.TraceExit();
			}
		}

		/// <summary>
		/// <para>Logs the error returned to the client.</para>
		/// </summary>
		/// 
		/// <param name="returnStatus">The return status containing the error code, the error message
		/// and a detailed message.</param>
		public static void LogError(ReturnStatusType returnStatus)
		{
			string errPrefix = "Error Code: ";
			string msgPrefix = "Error Message: ";
			string detMsgPrefix = "Detailed Message: ";

			// A null status is ignored, so nothing is logged.
			if (returnStatus != null)
			{
				// The log text has three lines: the code, the user message and the detailed
				// message.
				string errMsg = errPrefix + returnStatus.STATUS_CODE + Environment.NewLine +
					msgPrefix + returnStatus.ErrorMessage + Environment.NewLine +
					detMsgPrefix + returnStatus.DetailedMessage + Environment.NewLine;

				Utils.LogError(errMsg);
			}
		}
        
        /// <summary>
        /// <para>Clean the files from the file transfer temp directory</para>
        /// </summary>
        public static void CleanupFilesFromTempDirectory()
        {
            // All exceptions are swallowed. On failure the trace exit is skipped and nothing is
            // reported.
            try
            {
                // Trace the entry
                CommonLogger.TraceEntry();
                // The calling thread keeps the lower priority after this returns, because it is
                // never restored.
                System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.BelowNormal;

                // Everything under the RMS temp directory, including subfolders, is subject to the
                // 20-minute age rule.
                string directoryName = Utils.GetRmsTempDirectory();

                // Clean all files from the directory and all its sub-directories
                CleanFilesFromDirectory(directoryName);

                // Trace the exit
                CommonLogger.TraceExit();
            }            
            catch
            {
                // Intentionally disregard any exceptions here
            }
        }        

        /// <summary>
        /// <para>Clean the files from the directory, and recursively from all its sub directories and files</para>
        /// </summary>
        /// 
        /// <param name="directory">The directory whose files need to be cleaned, along with all sub directories and files</param>
        private static void CleanFilesFromDirectory(string directory)
        {
            // Trace the entry
            CommonLogger.TraceEntry();
            // Get files first
            foreach (string file in Directory.GetFiles(directory, "*.*"))
            {
                // Safe check
                if (File.Exists(file))
                {
                    // Check if the file is at least 20 minutes old before deleting it
                    DateTime lastModifiedTime = File.GetLastAccessTime(file);
					// Age is measured from the last access time, not the last write time. A file
					// read within 20 minutes is kept.
					TimeSpan timeDifference = DateTime.Now - lastModifiedTime;

					// The cut-off is inclusive: a file exactly 20 minutes old is deleted.
					if (timeDifference.TotalMinutes >=20)
					{
							// Do not delete svn files, but all other files can be deleted
							if (Directory.Exists(file) == false
								|| (!file.EndsWith(".svn") && !file.EndsWith("_svn")))
							{
								try
								{
									// Check if it is read-only (works here, but we can have problems when deleting folder with read-only flag off)
									FileAttributes fileAttributes = File.GetAttributes(file);

									// remove read-only flag - so we can delete the file
									if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
									{
										// The read-only flag is cleared first because File.Delete
										// refuses read-only files.
										File.SetAttributes(file, fileAttributes & ~FileAttributes.ReadOnly);
									}

									if (CommonLogger.IsLogging()) 
									CommonLogger.LogDebug("Delete file: " + file);												
									File.Delete(file);
								}
								catch (Exception e)
								{
									// One failed delete is logged and the loop continues with the
									// next file.
									Utils.LogException(e);
								}
		                        // There is a one-second pause after each file that was old enough,
		                        // whether or not the delete succeeded. Cleanup time grows with the
		                        // number of old files.
		                        System.Threading.Thread.Sleep(1000);                                        
							}
					}
                }
            }

            // Get Directories now
            foreach (string directories in Directory.GetDirectories(directory, "*"))
            {
                // Filter out the directories "." and ".."
                if (directories != "." && directories != "..")
                {
                    // DO NOT remove hash folder, CASCADE deletes SVN folder
                    if (Path.GetFileName(directories) == "hash")
                        continue;

                    // Check if the directory is at least 20 minutes old before deleting it
                    DateTime lastModifiedTime = Directory.GetLastAccessTime(directories);
                    TimeSpan timeDifference = DateTime.Now - lastModifiedTime;

					// A whole subtree is removed when the folder itself is old enough, regardless
					// of the ages of the files inside.
					if (timeDifference.TotalMinutes >= 20)
					{
						try
						{
							if (CommonLogger.IsLogging()) 
							CommonLogger.LogDebug("Delete directory: " + directories);												
							// The recursive delete stops at the first file it cannot remove. The
							// error is logged and the next folder is tried.
							Directory.Delete(directories, true);
						}
						catch (Exception e)
						{
							Utils.LogException(e);
						}
                        // There is a one-second pause after each folder that was old enough.
                        System.Threading.Thread.Sleep(1000);                                                
					}
                }
            }

            // Trace the exit
            CommonLogger.TraceExit();
        }

        /// <summary>
        /// <para>Gets the RMS web server directory</para>
        /// </summary>
        /// 
        /// <returns>The rms web server directory</returns>
        public static string GetServerBaseDirectory()
        {
            // CodeBase is a file URI, and LocalPath turns it into a file-system path.
            System.Uri uri= new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
            string path = System.IO.Path.GetDirectoryName(uri.LocalPath);
            // The result is the parent of the assembly's folder. An assembly in C:\site\bin\a.dll
            // gives C:\site.
            int index = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);

            // Check if the char was found
            if (index >= 0) 
            {
                return path.Substring(0, index);
            }
            else
            {
                // ".." is the fallback when the folder path has no separator.
                return "..";
            }
        }

        /// <summary>
        /// <para>Base 64 encodes the input data</para>
        /// </summary>
        /// 
        /// <param name="data">The data to be encoded</param>
        /// 
        /// <returns>The encoded data</returns>
        public static string Base64Encode(string data)
        {
            // The string is round-tripped through ASCII. Any non-ASCII character comes back as
            // '?', so the round trip differs from the input only when the text is not pure ASCII.
            byte[] byteData = Encoding.ASCII.GetBytes(data);
            string encoded = Encoding.ASCII.GetString(byteData);
            // Pure ASCII is returned unchanged. "abc" stays "abc".
            if (data.Equals(encoded))
                return data;
            else
            {
                // Otherwise the UTF-8 bytes are base64-encoded behind the "<Base64>" marker. "é"
                // (C3 A9) becomes "<Base64>w6k=".
                byteData = Encoding.UTF8.GetBytes(data);
                return "<Base64>" + Convert.ToBase64String(byteData);
            }
        }

        /// <summary>
        /// <para>Base 64 decodes the input data</para>
        /// </summary>
        /// 
        /// <param name="data">The data to be decoded</param>
        /// 
        /// <returns>The decoded data</returns>
        public static string Base64Decode(string data)
        {
            // Text without the marker is returned as is, so this reverses Base64Encode for both
            // kinds of output.
            if (!data.StartsWith("<Base64>"))
                return data;
            byte[] byteData = Convert.FromBase64String(data.Substring("<Base64>".Length));
            return Encoding.UTF8.GetString(byteData);
        }

        /// <summary>
        /// The registry settings decide which renditions to request. A missing key leaves that kind
        /// off.
        /// </summary>
        private static Obrefen.CalveLor.Services.ConversionSettings GetConversionSettings(bool skipPrintable)
        {
            bool generatePrintable = false;
            bool generateViewable = false;
            bool generateThumbnail = false;

            Microsoft.Win32.RegistryKey regkey = null;

            // When skipPrintable is set, the printable key is never read, so printable stays off.
            if (!skipPrintable)
            {
                regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Obrefen\\Documents On Demand\\CurrentVersion\\OnDemandConversion\\Printable PDF Setting");
                if( regkey != null )
                {
                    // The "checked" value is read as an int, and any non-zero value turns the
                    // setting on.
                    generatePrintable = (((int)regkey.GetValue("checked") == 0) ? false: true);
                    regkey.Close();
                }
            }

            regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Obrefen\\Documents On Demand\\CurrentVersion\\OnDemandConversion\\Viewable PDF Setting");
            if( regkey != null )
            {
                generateViewable = (((int)regkey.GetValue("checked") == 0) ? false: true);
                regkey.Close();
            }

            regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Obrefen\\Documents On Demand\\CurrentVersion\\OnDemandConversion\\JPEG Thumbnail Setting");
            if( regkey != null )
            {
                generateThumbnail = (((int)regkey.GetValue("checked") == 0) ? false: true);
                regkey.Close();
            }
            
            // A kind that is turned off is passed as null settings.
            PrintableSettings printableSettings = generatePrintable ? new Obrefen.CalveLor.Services.PrintableSettings() : null;

            ViewableSettings viewableSettings =  generateViewable ? new Obrefen.CalveLor.Services.ViewableSettings() : null;

            ThumbnailSettings thumbnailSettings =  generateThumbnail ? new Obrefen.CalveLor.Services.ThumbnailSettings() : null;

            return new Obrefen.CalveLor.Services.ConversionSettings(thumbnailSettings, printableSettings, viewableSettings);
        }

        /// <summary>
        /// Only the listed extensions cause a conversion request. Any other extension returns
        /// without doing anything.
        /// </summary>
        public static void GenerateRenditions(Connector connector, string extension, string documentId, string url)
        {
            // The comparison ignores case, so ".PDF" matches. PDF input is converted without the
            // printable setting.
            if (string.Compare(extension, ".pdf", true, System.Globalization.CultureInfo.CurrentCulture) == 0)
            {
                ServiceClient converterService = new ServiceClient();
                ConversionSettings conversionSettings = GetConversionSettings(true);
                // The connector's name and credentials are passed on so the converter can reach
                // the document in the same repository.
                RepositoryConversionRequest repoRequest = new
                    RepositoryConversionRequest(url, documentId, connector.Name,
                        connector.Credentials.UserName, connector.Credentials.Password,
                        connector.Credentials.Domain, conversionSettings);
                converterService.RequestConversion(repoRequest);
            }
            else if (string.Compare(extension, ".ps", true, System.Globalization.CultureInfo.CurrentCulture) == 0 ||
                string.Compare(extension, ".rdo", true, System.Globalization.CultureInfo.CurrentCulture) == 0 ||
                string.Compare(extension, ".tif", true, System.Globalization.CultureInfo.CurrentCulture) == 0 ||
                string.Compare(extension, ".tiff", true, System.Globalization.CultureInfo.CurrentCulture) == 0)
            {
                ServiceClient converterService = new ServiceClient();
                ConversionSettings conversionSettings = GetConversionSettings(false);
                RepositoryConversionRequest repoRequest = new
                    RepositoryConversionRequest(url, documentId, connector.Name,
                        connector.Credentials.UserName, connector.Credentials.Password,
                        connector.Credentials.Domain, conversionSettings);
                converterService.RequestConversion(repoRequest);
            }
        }
	}
}

/*
 * Maps file names to MIME content types and tells whether a content type is in the supported set.
 * Each lookup builds a static table on its first use: GetContentTypeFromFileExtension fills a
 * case-insensitive Hashtable from extension to type, and IsSupportedContentType fills an ArrayList
 * of types. Each table is assigned to its static field only after it is complete, and nothing
 * changes it afterwards. An extension missing from the table yields application/octet-stream,
 * which is itself in the supported list, so every result of the extension lookup passes
 * IsSupportedContentType.
 */
namespace Obrefen.CalveLor.Rms
{
    using System;
    using System.Collections;
    using System.IO;

    /// <summary>
    /// Provides content-type mapping.
    /// </summary>
    public class ContentType
    {
        /// <summary>
        /// A private constructor to prevent this class be instantiated because all the members
        /// are static.
        /// </summary>
        private ContentType()
                : base()
        {
        }

        #region Adobe Illustrator
        /// <summary>
        /// Each region pairs one or more extension constants, written with the leading dot that
        /// Path.GetExtension returns, with one content type. A constant takes part in lookups only
        /// once LoadContentTypeMappingTable adds it.
        /// </summary>
        public const string FileExtensionAdobeIllustrator  = ".ai";
        public const string ContentTypeAdobeIllustrator    = "application/illustrator";
        #endregion

        #region Microsoft Windows Bitmap
        public const string FileExtensionMicrosoftBitmap   = ".bmp";
        public const string ContentTypeMicrosoftBitmap     = "image/bmp";
        #endregion

        #region Microsoft Word
        public const string FileExtensionMicrosoftWord     = ".doc";
        public const string ContentTypeMicrosoftWord       = "application/msword";
        #endregion

        #region GIF
        public const string FileExtensionGif               = ".gif";
        public const string ContentTypeGif                 = "image/gif";
        #endregion

        #region Adobe InDesign
        public const string FileExtensionAdobeInDesign     = ".indd";
        public const string ContentTypeAdobeInDesign       = "application/x-vnd.adobe.indesign.indd";
        #endregion

        #region JDF
        //  The content type for JDF is not formally defined (no IANA registered MIME type).  
        //  These content types were suggested via CIP4 working group.
        public const string FileExtensionJdf               = ".jdf";
        public const string ContentTypeJdf                 = "application/vnd.cip4-jdf+xml";
        #endregion

        #region JPEG
        /// <summary>
        /// Three extensions share one type here. The table maps each of them to ContentTypeJpeg,
        /// while the supported list holds that type only once.
        /// </summary>
        public const string FileExtensionJpg               = ".jpg";
        public const string FileExtensionJpe               = ".jpe";
        public const string FileExtensionJpeg              = ".jpeg";
        public const string ContentTypeJpeg                = "image/jpeg";
        #endregion

        #region JT
        /// <summary>
        /// The JT extension has no content type and no table entry, so a ".jt" file resolves to
        /// application/octet-stream.
        /// </summary>
        public const string FileExtensionJt                = ".jt";
        #endregion

        #region HP LaserJet, Printer Command Language
        public const string FileExtensionHpPcl             = ".pcl";
        public const string ContentTypeHpPcl               = "application/vnd.hp-PCL";
        #endregion

        #region Adobe PDF
        public const string FileExtensionAdobePdf          = ".pdf";
        public const string ContentTypeAdobePdf            = "application/pdf";
        #endregion

        #region Adobe PageMaker
        public const string FileExtensionPageMaker         = ".pm";
        public const string ContentTypePageMaker           = "application/pagemaker";
        #endregion

        #region Microsoft PowerPoint
        /// <summary>
        /// Two extensions share one type: ".ppt" and ".pps" both resolve to
        /// application/vnd.ms-powerpoint.
        /// </summary>
        public const string FileExtensionMicrosoftPowerPointPpt = ".ppt";
        public const string FileExtensionMicrosoftPowerPointPps = ".pps";
        public const string ContentTypeMicrosoftPowerPoint  = "application/vnd.ms-powerpoint";
        #endregion

        #region Adobe PostScript
        /// <summary>
        /// The table maps ".bin" to PostScript, so every file name ending in ".bin" reports
        /// application/postscript.
        /// </summary>
        public const string FileExtensionAdobePostscriptPs = ".ps";
        public const string FileExtensionAdobePostscriptPs2 = ".ps2";
        public const string FileExtensionAdobePostscriptEps = ".eps";
        public const string FileExtensionAdobePostscriptBin = ".bin";
        public const string ContentTypeAdobePostscript     = "application/postscript";
        #endregion

        #region Adobe Photoshop
        public const string FileExtensionAdobePhotoShop    = ".psd";
        public const string ContentTypeAdobePhotoShop      = "application/photoshop";
        #endregion

        #region Microsoft Publisher
        public const string FileExtensionMicrosoftPublisher  = ".pub";
        public const string ContentTypeMicrosoftPublisher    = "application/mspublisher";
        #endregion

        #region Rendition Descriptor Object (Obrefen)
        /// <summary>
        /// The table maps ".rdo", ".rdt", ".xjt" and ".xpf" to the x-vnd.obrefen types, while
        /// ".vpc" has no type.
        /// </summary>
        public const string FileExtensionObrefenRdo            = ".rdo";
        public const string ContentTypeObrefenRdo              = "application/x-vnd.obrefen.rdo";
        #endregion

        #region Rendition Descriptor Template (Obrefen)
        public const string FileExtensionObrefenRdt            = ".rdt";
        public const string ContentTypeObrefenRdt              = "application/x-vnd.obrefen.rdt";
        #endregion

        #region TIFF
        /// <summary>
        /// The table maps all nine extensions in this region to ContentTypeTiff.
        /// </summary>
        public const string FileExtensionTif               = ".tif";
        public const string FileExtensionTiff              = ".tiff";
        public const string FileExtensionFp                = ".fp";
        public const string FileExtensionBl                = ".bl";
        public const string FileExtensionLw                = ".lw";
        public const string FileExtensionHc                = ".hc";
        public const string FileExtensionCt                = ".ct";
        public const string FileExtensionMp                = ".mp";
        public const string FileExtensionBp                = ".bp";
        public const string ContentTypeTiff                = "image/tiff";
        #endregion

        #region Text
        /// <summary>
        /// Files ending in ".log" or ".ascii" are reported as text/plain, the same as ".txt".
        /// </summary>
        public const string FileExtensionTxt               = ".txt";
        public const string FileExtensionLog               = ".log";
        public const string FileExtensionAscii             = ".ascii";
        public const string ContentTypeText                = "text/plain";
        #endregion

        #region Obrefen Virtual Images Container (Obrefen)
        /// <summary>
        /// Like JT, this extension has no content type and no table entry, so it resolves to
        /// application/octet-stream.
        /// </summary>
        public const string FileExtensionObrefenViContainer   = ".vpc";
        #endregion

        #region Obrefen Job Ticket (Obrefen)
        public const string FileExtensionObrefenXjt            = ".xjt";
        public const string ContentTypeObrefenXjt              = "application/x-vnd.obrefen.xjt";
        #endregion

        #region Microsoft Excel
        public const string FileExtensionMicrosoftExcelXls     = ".xls";
        public const string FileExtensionMicrosoftExcelXlc     = ".xlc";
        public const string FileExtensionMicrosoftExcelXlt     = ".xlt";
        public const string FileExtensionMicrosoftExcelXlw     = ".xlw";
        public const string ContentTypeMicrosoftExcel          = "application/vnd.ms-excel";
        #endregion

        #region Obrefen Package Information File (Obrefen)
        /// <summary>
        /// The extension value is ".xpf" while the type ends in xpif. Lookups use the constant
        /// values, not the constant names.
        /// </summary>
        public const string FileExtensionObrefenXpif		= ".xpf";
        public const string ContentTypeObrefenXpif		= "application/x-vnd.obrefen.xpif";
        #endregion

        #region Wildcard
        /// <summary>
        /// This is the fallback returned for unknown or missing extensions. It is also the last
        /// entry of the supported list.
        /// </summary>
        public const string ContentTypeApplicationOctectStream  = "application/octet-stream";
        #endregion

        /// <summary>
        /// Null until the first call to GetContentTypeFromFileExtension; after that it is only
        /// read.
        /// </summary>
        private static Hashtable _extensionToContentTypeTable;
        /// <summary>
        /// Null until the first call to IsSupportedContentType; after that it is only read.
        /// </summary>
        private static ArrayList _supportedContentTypeList;

        /// <summary>
        /// Loads file extension to content type hash table.
        /// </summary>
        private static void  LoadContentTypeMappingTable()
        {
            // A second caller that arrives before the table is published builds its own copy. The
            // last assignment wins, and every copy holds the same entries.
            if (_extensionToContentTypeTable == null)
            {
                // Filled as a local of the same name and published when complete, so a concurrent
                // first call never reads a half-filled table.
                Hashtable _extensionToContentTypeTable = new Hashtable(new System.Collections.CaseInsensitiveHashCodeProvider(System.Globalization.CultureInfo.CurrentCulture),
                                              new System.Collections.CaseInsensitiveComparer(System.Globalization.CultureInfo.CurrentCulture));
                // Hashtable.Add throws ArgumentException on a key that is already present, and the
                // comparer ignores case. A new extension must therefore differ from every listed
                // one in more than letter case.
                _extensionToContentTypeTable.Add(FileExtensionAdobeIllustrator, ContentTypeAdobeIllustrator);

                _extensionToContentTypeTable.Add(FileExtensionMicrosoftBitmap, ContentTypeMicrosoftBitmap);
                _extensionToContentTypeTable.Add(FileExtensionMicrosoftWord, ContentTypeMicrosoftWord);
                _extensionToContentTypeTable.Add(FileExtensionGif, ContentTypeGif);
                _extensionToContentTypeTable.Add(FileExtensionAdobeInDesign, ContentTypeAdobeInDesign);

                _extensionToContentTypeTable.Add(FileExtensionJdf, ContentTypeJdf);
                // For example, "photo.JPE" gives ".JPE", which matches this key despite the case
                // and returns image/jpeg.
                _extensionToContentTypeTable.Add(FileExtensionJpg, ContentTypeJpeg);
                _extensionToContentTypeTable.Add(FileExtensionJpe, ContentTypeJpeg);
                _extensionToContentTypeTable.Add(FileExtensionJpeg, ContentTypeJpeg);

                _extensionToContentTypeTable.Add(FileExtensionHpPcl, ContentTypeHpPcl);

                _extensionToContentTypeTable.Add(FileExtensionAdobePdf, ContentTypeAdobePdf);
                _extensionToContentTypeTable.Add(FileExtensionPageMaker, ContentTypePageMaker);
                _extensionToContentTypeTable.Add(FileExtensionMicrosoftPowerPointPpt, ContentTypeMicrosoftPowerPoint);
                _extensionToContentTypeTable.Add(FileExtensionMicrosoftPowerPointPps, ContentTypeMicrosoftPowerPoint);

                _extensionToContentTypeTable.Add(FileExtensionAdobePostscriptPs, ContentTypeAdobePostscript);
                _extensionToContentTypeTable.Add(FileExtensionAdobePostscriptPs2, ContentTypeAdobePostscript);
                _extensionToContentTypeTable.Add(FileExtensionAdobePostscriptEps, ContentTypeAdobePostscript);
                _extensionToContentTypeTable.Add(FileExtensionAdobePostscriptBin, ContentTypeAdobePostscript);

                _extensionToContentTypeTable.Add(FileExtensionAdobePhotoShop, ContentTypeAdobePhotoShop);
                _extensionToContentTypeTable.Add(FileExtensionMicrosoftPublisher, ContentTypeMicrosoftPublisher);
                _extensionToContentTypeTable.Add(FileExtensionObrefenRdo, ContentTypeObrefenRdo);
                _extensionToContentTypeTable.Add(FileExtensionObrefenRdt, ContentTypeObrefenRdt);

                _extensionToContentTypeTable.Add(FileExtensionTif, ContentTypeTiff);
                _extensionToContentTypeTable.Add(FileExtensionTiff, ContentTypeTiff);
                _extensionToContentTypeTable.Add(FileExtensionFp, ContentTypeTiff);
                _extensionToContentTypeTable.Add(FileExtensionBl, ContentTypeTiff);
                _extensionToContentTypeTable.Add(FileExtensionLw, ContentTypeTiff);
                _extensionToContentTypeTable.Add(FileExtensionHc, ContentTypeTiff);
                _extensionToContentTypeTable.Add(FileExtensionCt, ContentTypeTiff);
                _extensionToContentTypeTable.Add(FileExtensionMp, ContentTypeTiff);
                _extensionToContentTypeTable.Add(FileExtensionBp, ContentTypeTiff);

                _extensionToContentTypeTable.Add(FileExtensionTxt, ContentTypeText);
                _extensionToContentTypeTable.Add(FileExtensionLog, ContentTypeText);
                _extensionToContentTypeTable.Add(FileExtensionAscii, ContentTypeText);

                _extensionToContentTypeTable.Add(FileExtensionObrefenXjt, ContentTypeObrefenXjt);

                // All four Excel extensions return ContentTypeMicrosoftExcel.
                _extensionToContentTypeTable.Add(FileExtensionMicrosoftExcelXls, ContentTypeMicrosoftExcel);
                _extensionToContentTypeTable.Add(FileExtensionMicrosoftExcelXlc, ContentTypeMicrosoftExcel);
                _extensionToContentTypeTable.Add(FileExtensionMicrosoftExcelXlt, ContentTypeMicrosoftExcel);
                _extensionToContentTypeTable.Add(FileExtensionMicrosoftExcelXlw, ContentTypeMicrosoftExcel);
                _extensionToContentTypeTable.Add(FileExtensionObrefenXpif, ContentTypeObrefenXpif);
                // The comparers keep the culture that was current when the table was first built,
                // so later culture changes do not alter how case is compared.
                ContentType._extensionToContentTypeTable = _extensionToContentTypeTable;
            }
        }

        /// <summary>
        /// Looks up a content-type from a file name.
        /// </summary>
        /// <param name="filename">A file name with any arbitrary or no file extension.</param>
        /// <returns>A content-type for the input file name.</returns>
        public static string  GetContentTypeFromFileExtension(string filename)
        {
            // Must run before the lookup, because the field is null until the first load.
            LoadContentTypeMappingTable();

            // Path.GetExtension takes the text from the last dot, so "report.v2.PDF" gives ".PDF"
            // and then application/pdf. A name with no extension gives an empty string, which no
            // key matches.
            string fileExtension = Path.GetExtension(filename);
            // For a null filename Path.GetExtension returns null, and ContainsKey then throws
            // ArgumentNullException.
            if (_extensionToContentTypeTable.ContainsKey(fileExtension))
                return (string) _extensionToContentTypeTable[fileExtension];
            else
				return ContentTypeApplicationOctectStream;
		}

		/// <summary>
		/// Loads supported content-type list.
		/// </summary>
		private static void  LoadContentTypeList()
		{
			// Follows the same lazy pattern as the mapping table. Concurrent first callers may
			// each build a list before one of them is published.
			if (_supportedContentTypeList == null)
			{
				// Filled as a local and published when complete, as the mapping table above.
				ArrayList _supportedContentTypeList = new ArrayList();
				// The list holds each content type once, not once per extension.
				_supportedContentTypeList.Add(ContentTypeAdobeIllustrator);

				_supportedContentTypeList.Add(ContentTypeMicrosoftBitmap);
				_supportedContentTypeList.Add(ContentTypeMicrosoftWord);
				_supportedContentTypeList.Add(ContentTypeGif);
				_supportedContentTypeList.Add(ContentTypeAdobeInDesign);

				_supportedContentTypeList.Add(ContentTypeJdf);
				_supportedContentTypeList.Add(ContentTypeJpeg);

				_supportedContentTypeList.Add(ContentTypeHpPcl);

				_supportedContentTypeList.Add(ContentTypeAdobePdf);
				_supportedContentTypeList.Add(ContentTypePageMaker);
				_supportedContentTypeList.Add(ContentTypeMicrosoftPowerPoint);

				_supportedContentTypeList.Add(ContentTypeAdobePostscript);

				_supportedContentTypeList.Add(ContentTypeAdobePhotoShop);
				_supportedContentTypeList.Add(ContentTypeMicrosoftPublisher);
				_supportedContentTypeList.Add(ContentTypeObrefenRdo);
				_supportedContentTypeList.Add(ContentTypeObrefenRdt);

				_supportedContentTypeList.Add(ContentTypeTiff);

				_supportedContentTypeList.Add(ContentTypeText);

				_supportedContentTypeList.Add(ContentTypeObrefenXjt);
				
				_supportedContentTypeList.Add(ContentTypeMicrosoftExcel);
				_supportedContentTypeList.Add(ContentTypeObrefenXpif);

				// Listed so that the fallback from GetContentTypeFromFileExtension also counts as
				// supported.
				_supportedContentTypeList.Add(ContentTypeApplicationOctectStream);
				ContentType._supportedContentTypeList = _supportedContentTypeList;
			}
		}

		/// <summary>
		/// Determines whether a content-type is supported by a system.  A system may not
		/// support all content-types that RMS supports.  This method is extremely useful
		/// for RMS applications to decide whether a file can be placed into a repository.
		/// </summary>
		/// <param name="contentType"></param>
		/// <returns>True if the specified content-type is supported by the system</returns>
		public static bool IsSupportedContentType(string contentType)
		{
			// Must come before the Contains call, because the field is null until the first load.
			LoadContentTypeList();
			// ArrayList.Contains compares with string Equals, so this check is exact and
			// case-sensitive. "application/pdf" is supported and "Application/PDF" is not, unlike
			// the case-insensitive extension lookup.
			return _supportedContentTypeList.Contains(contentType);

		}
	}
}

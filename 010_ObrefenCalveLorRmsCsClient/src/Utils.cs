/*
 * Defines two exception types and client-side classes that hold the service types AttributeEntry,
 * RenditionInfo and PrintInstructionInfo and expose them through their own properties and enums.
 * Static Convert methods translate arrays and enum values in both directions between the two sets
 * of types. ObjectAttribute keeps each value as text plus a type tag and parses it back on read.
 * Unknown enum values and unsupported value types raise ClientException.
 */
using System;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Rms.CsClient
{
   /// <summary>
   /// Holds an error code and a detailed message beside the base message, so ErrorMessage returns
   /// only msg and DetailedMessage stays separate.
   /// </summary>
   public class ServerException : CommonException
   {
      private string errorCode;
      private string detailedMessage;

      public string ErrorCode { get { return errorCode; } }
      public string ErrorMessage { get { return Message; } }
      public string DetailedMessage { get { return detailedMessage; } }

      public ServerException(string code, string msg, string detailedMsg) : base (msg)
      {
         errorCode = code;
         detailedMessage = detailedMsg;
      }

      public ServerException(string code, string msg, string detailedMsg, Exception inner) : base (msg, inner)
      {
         errorCode = code;
         detailedMessage = detailedMsg;
      }
   }

   public class ClientException : CommonException
   {
      private ErrorCode errorCode;
      public ErrorCode ErrorCode { get { return errorCode; } }
      public string ErrorMessage { get { return Message; } }

      /// <summary>
      /// The code is put in front of the base message, so ErrorMessage also carries it; for
      /// example, INVALID_ARGUMENT with "bad" gives "INVALID_ARGUMENT: bad".
      /// </summary>
      public ClientException(ErrorCode code, string message) : base(code.ToString() + ": " + message)
      {
         errorCode = code;
      }

      public ClientException(ErrorCode code, string message, Exception inner) : base(code.ToString() + ": " + message, inner)
      {
         errorCode = code;
      }
   }

   public class ObjectAttribute
   {
      /// <summary>
      /// A null array gives null, and an empty array gives an empty one; a null element throws
      /// NullReferenceException when its attribute field is read.
      /// </summary>
      internal static AttributeEntry[] Convert(ObjectAttribute[] array)
      {
         if (array == null) { return null; }

         AttributeEntry[] ret = new AttributeEntry[array.Length];
         for (int i = 0; i < array.Length; i++)
         {
            ret[i] = array[i].attribute;
         }

         return ret;
      }

      /// <summary>
      /// Null elements are wrapped as they are, so the failure only shows up later, when a property
      /// of that wrapper is read.
      /// </summary>
      internal static ObjectAttribute[] Convert(AttributeEntry[] array)
      {
         if (array == null) { return null; }

         ObjectAttribute[] ret = new ObjectAttribute[array.Length];
         for (int i = 0; i < array.Length; i++)
         {
            ret[i] = new ObjectAttribute(array[i]);
         }

         return ret;
      }

      /// <summary>
      /// The default constructor and the internal constructor both replace this initial entry.
      /// </summary>
      AttributeEntry attribute = new AttributeEntry();

      /// <summary>
      /// Value is set last; its setter picks attribute.Type from the runtime type of
      /// attributeValue, so Name, Label and ReadOnly do not depend on it.
      /// </summary>
      public ObjectAttribute(string attributeName, string attributeLabel, object attributeValue, bool readOnly)
      {
         attribute.ActualName = attributeName;
         attribute.DisplayName = attributeLabel;
         ReadOnly = readOnly;
         Value = attributeValue;
      }

      internal ObjectAttribute(AttributeEntry attribute)
      {
         this.attribute = attribute;
      }

      public ObjectAttribute()
      {
         attribute = new AttributeEntry();
      }

      public string Name
      {
         get { return attribute.ActualName; }
         set { attribute.ActualName = value; }
      }

      /// <summary>
      /// The getter turns the stored text back into a value of the type held in attribute.Type; for
      /// example, Type Boolean with text "True" gives true. Parse throws if the text does not fit
      /// that type.
      /// </summary>
      public object Value
      {
         get
         {
            switch (attribute.Type)
            {
               case AttributeType.Boolean: return Boolean.Parse(attribute.Value);
               case AttributeType.DateTime: return DateTime.Parse(attribute.Value);
               case AttributeType.Double: return Double.Parse(attribute.Value);
               case AttributeType.String: return attribute.Value;
               case AttributeType.Uint32: return UInt32.Parse(attribute.Value);
               default:
                  throw new ClientException(ErrorCode.UNEXPECTED_ERROR, string.Format("Encountered unrecognized enumeration value '{0}' for this.attribute.Type in property get for ObjectAttribute.Value", attribute.Type.ToString()));
            }
         }
         // The type has to match exactly, because it is compared with GetType: an int 5 throws
         // INVALID_ARGUMENT, while 5u is stored as Uint32. A null value throws
         // NullReferenceException at the first GetType call.
         set
         {
            if (value.GetType() == typeof(Boolean)) { attribute.Type = AttributeType.Boolean; }
            else if (value.GetType() == typeof(DateTime)) { attribute.Type = AttributeType.DateTime; }
            else if (value.GetType() == typeof(Double)) { attribute.Type = AttributeType.Double; }
            else if (value.GetType() == typeof(string)) { attribute.Type = AttributeType.String; }
            else if (value.GetType() == typeof(UInt32)) { attribute.Type = AttributeType.Uint32; }
            else { throw new ClientException(ErrorCode.INVALID_ARGUMENT, string.Format("Could not set attribute value to '{0}' because its type, '{1}', is insufficiently serializable (this may change in the future.)  Please use bool, DateTime, double, string, UInt32, or UInt64 for now.  For arbitrary objects, string is probably best.", value, value.GetType())); }

            // Stores the value as text, so the getter must parse it back with the matching type.
            // DateTime and Double go through ToString and Parse with the current culture, so
            // reading on a machine with another culture can fail or give a different value. A
            // Double is written in round-trip form, so no digits are lost.
            if (value is Double) { attribute.Value = ((Double)value).ToString("R"); }
            else { attribute.Value = value.ToString(); }
         }
      }

      public string Label
      {
         get { return attribute.DisplayName; }
         set { attribute.DisplayName = value; }
      }

      /// <summary>
      /// Stored inverted, as the entry's Editable flag, so ReadOnly true writes Editable false.
      /// </summary>
      public bool ReadOnly
      {
         get { return !attribute.Editable; }
         set { attribute.Editable = !value; }
      }
   }

   public class Rendition
   {
      RenditionInfo info;

      /// <summary>
      /// Maps the client RenditionType to the service RenditionTypes; the Type getter below maps it
      /// back. A value not listed here throws UNEXPECTED_ERROR.
      /// </summary>
      internal static RenditionTypes Convert(RenditionType type)
      {
         switch (type)
         {
            case RenditionType.Printable: return RenditionTypes.Printable;
            case RenditionType.Viewable: return RenditionTypes.Viewable;
            case RenditionType.Thumbnail: return RenditionTypes.Thumbnail;
            default: throw new ClientException(ErrorCode.UNEXPECTED_ERROR, string.Format("Shouldn't happen: Unexptected rendition type '{0}' encountered during Rendition.Convert()", type.ToString()));
         }
      }

      internal Rendition(RenditionInfo renditionInfo)
      {
         info = renditionInfo;
      }

      /// <summary>
      /// Reads the name through info.Document, so a rendition whose Document is null throws here.
      /// </summary>
      public string FileName { get { return info.Document.Name; } }
      public RenditionType Type
      {
         get
         {
            switch (info.RenditionType)
            {
               case RenditionTypes.Viewable: return RenditionType.Viewable;
               case RenditionTypes.Printable: return RenditionType.Printable;
               case RenditionTypes.Thumbnail: return RenditionType.Thumbnail;
               default: throw new ClientException(ErrorCode.UNEXPECTED_ERROR, string.Format("Unexpected rendition type {0} encountered in client-side RenditionType property get", info.RenditionType.ToString()));
            }
         }
      }
   }

   /**
    * Print instructions via JDF, JT, or XPIF
    */
   public class PrintInstruction
   {
      /// <summary>
      /// The wrapped service record; FileName and Type read from it each time they are called.
      /// </summary>
      PrintInstructionInfo info;

      internal PrintInstruction(PrintInstructionInfo printInstructionInfo)
      {
         info = printInstructionInfo;
      }

      /// <summary>
      /// Both null and empty input give null, unlike ObjectAttribute.Convert, which gives an empty
      /// array for empty input; callers must check for null.
      /// </summary>
      internal static PrintInstruction[] Convert(PrintInstructionInfo[] info)
      {
         if (info != null && info.Length > 0)
         {
            PrintInstruction[] instructions = new PrintInstruction[info.Length];
            for (int i = 0; i < instructions.Length; ++i)
            {
               instructions[i] = new PrintInstruction(info[i]);
            }
            return instructions;
         }
         return null;
      }

      /// <summary>
      /// Translates each of the four client print instruction types, ALL included, to the service
      /// enum; any other value throws UNEXPECTED_ERROR.
      /// </summary>
      internal static PrintInstructionTypes Convert(PrintInstructionType type)
      {
         switch (type)
         {
            case PrintInstructionType.JDF: return PrintInstructionTypes.Jdf;
            case PrintInstructionType.XJT: return PrintInstructionTypes.Xjt;
            case PrintInstructionType.XPIF: return PrintInstructionTypes.Xpif;
            case PrintInstructionType.ALL: return PrintInstructionTypes.All;
            default: throw new ClientException(ErrorCode.UNEXPECTED_ERROR, string.Format("Shouldn't happen: Unexptected print instruction type '{0}' encountered during PrintInstruction.Convert()", type.ToString()));
         }
      }

      public string FileName { get { return info.Document.Name; } }
      /// <summary>
      /// The inverse of Convert above, so a new member added to either enum must be added to both
      /// switches, or reads of it throw UNEXPECTED_ERROR.
      /// </summary>
      public PrintInstructionType Type
      {
         get
         {
            switch (info.PrintInstructionType)
            {
               case PrintInstructionTypes.Jdf: return PrintInstructionType.JDF;
               case PrintInstructionTypes.Xpif: return PrintInstructionType.XPIF;
               case PrintInstructionTypes.Xjt: return PrintInstructionType.XJT;
               case PrintInstructionTypes.All: return PrintInstructionType.ALL;
               default: throw new ClientException(ErrorCode.UNEXPECTED_ERROR, string.Format("Unexpected jobticket type {0} encountered in client-side PrintInstructionType property get", info.PrintInstructionType.ToString()));
            }
         }
      }
   }
}

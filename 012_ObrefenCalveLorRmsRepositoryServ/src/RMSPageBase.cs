/*
 * Base page for the service's web pages that hooks an empty Load handler and gives derived pages
 * helpers to write looked-up strings, falling back to the key itself, and the shared stylesheet
 * and icon link tags into the response.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Obrefen.CalveLor.Rms.RepositoryService
{
    public class RMSPageBase : System.Web.UI.Page
    {
        /// <summary>
        /// Each page instance builds its own lookup table; GetString only delegates to it.
        /// </summary>
        private Strings m_strings=new Strings();

        public RMSPageBase()
        {
            Load += new EventHandler(Page_Load);
        }

        void Page_Load(object sender, System.EventArgs e)
        {
        }

        public void RenderString(string strStringName)
        {
            string strString=GetString(strStringName);
            // A null or empty lookup result writes the key name instead, so a missing entry shows
            // as its raw key rather than blank output.
            if (strString != null && strString != "")
            {
                Response.Write(strString);
            }
            else
            {
                Response.Write(strStringName);
            }
        }

        
        public string GetString(string strStringName)
        {
            return m_strings.GetString(strStringName);
        }

        public void RenderCommonHTMLHeaderLinks()
        {
            this.Response.Write(GetCommonHTMLHeaderLinks());
        }

        public string GetCommonHTMLHeaderLinks()
        {
            // Returns the three tags joined with no separator; the hrefs are relative, so they
            // resolve against the requesting page's path.
            String strCSSLink="<link rel=\"stylesheet\" type=\"text/css\" href=\"css/dws.css\"/>";
            strCSSLink += "<link rel=\"icon\" type=\"image/x-icon\" href=\"images/favicon.ico\"/>";
            strCSSLink += "<link rel=\"shortcut icon\" href=\"favicon.ico\"/>";
            return strCSSLink;
        }
    }
}

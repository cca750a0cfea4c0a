/*
 * ASP.NET application class; its Application_Start handler has an empty body.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace OgrenciEklemeUygulamaProjesi.UI
{
    public class Global : HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {

        }
    }
}

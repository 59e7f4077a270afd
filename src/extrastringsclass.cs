/*
 * Builds JavaScript source text and runs it in the hosting web page through
 * Application.ExternalEval, for a Unity build running either as WebGL or in the web player. Each
 * public method fills caller values into a fixed script template. The values are escaped first
 * because they land inside single-quoted JavaScript literals. The WebGL newtab script declares its
 * own state and functions, while the web player one calls a page function defined earlier by
 * extra_strings_webplayer.
 */
using UnityEngine;

namespace extrastrings
{
	public static class extrastringsclass
	{
		/// <summary>
		/// The two openers differ only in the page element id bound to domElt. Each starts an
		/// anonymous function taking w, which ads_js closes and invokes with window.
		/// </summary>
		private static string webgl 	= "(function(w){ var domElt = document.getElementById(\"canvas\");";
		private static string webplayer = "(function(w){ var domElt = document.getElementById(\"unityPlayer\");";
		/// <summary>
		/// Inserts an async script tag before the page's first script, picking http or https to
		/// match the page's own protocol, then closes and calls the opener's function.
		/// </summary>
		private static string ads_js 					= "var idnet = document.createElement('script');\n\t\t\t\t\tvar s = document.getElementsByTagName('script')[0];\n\t\t\t\t\tvar cdn = document.location.protocol === 'http:' ? 'http://cdn.id.net' : 'https://scdn.id.net';\n\t\t\t\t\t\n\t\t\t\t\tidnet.type = 'text/javascript';\n\t\t\t\t\tidnet.async = true;\n\t\t\t\t\tidnet.src = cdn + '/preloader/interstitial.js';\n\t\t\t\t\ts.parentNode.insertBefore(idnet, s);\n\t\t\t\t})(window);";
		private static string dom_injector_webplayer 	= "function myFunction() { \n\t\t\t//loaded\n\t\t}\n\t\tfunction loadjscssfile(filename, filetype){\n\t\t\tif (filetype==\"js\"){ \n\t\t\t\tvar fileref=document.createElement('script');\n\t\t\t\tfileref.setAttribute(\"type\",\"text/javascript\");\n\t\t\t\tfileref.setAttribute(\"src\", filename);\n\t\t\t}\n\t\t\telse if (filetype==\"css\"){\n\t\t\t\tvar fileref=document.createElement(\"link\");\n\t\t\t\tfileref.setAttribute(\"rel\", \"stylesheet\");\n\t\t\t\tfileref.setAttribute(\"type\", \"text/css\");\n\t\t\t\tfileref.setAttribute(\"href\", filename);\n\t\t\t\t\n\t\t\t\t//first.onload = myFunction(); \n\t\t\t\t\n\t\t\t}\n\t\t\tif (typeof fileref!=\"undefined\"){\n\t\t\t\tdocument.getElementsByTagName(\"head\")[0].appendChild(fileref);\n\t\t\t}\n\t\t\t\n\t\t\tdocument.head.appendChild(fileref);\n\t\t}\n\t\tloadjscssfile(\"//cdn.example/studio/alertify.js/src/alertify.js\", \"js\"); \n        loadjscssfile(\"//cdn.example/studio/alertify.js/themes/alertify.core.css\", \"css\");\n        loadjscssfile(\"//cdn.example/studio/alertify.js/themes/alertify.default.css\", \"css\");\n\t\tconsole.log('id.net sdk');\n\t\tfunction OpenInNewTab(customMessage,url)\n\t\t{\n\t\t\t\tsetTimeout(function(){\n\t\t\t\t\tvar CustomMessage='Checkout ' +customMessage.fontcolor(\"blue\") + ' id.net profile in a new tab' ;\n\t\t\t\t\tvar Url=url;\n\t\t\t\t\talertify.confirm(CustomMessage, function (e) {\n\t\t\t\t\t    if (e) {\n\t\t\t\t\t        window.open(Url, '_blank');\n\t\t\t\t\t    } else {\n\t\t\t\t\t       //Cancel\n\t\t\t\t\t    }\n\t\t\t\t\t});\n\t\t\t\t}, 50)\n\t\t}";
		/// <summary>
		/// profilelink and lastval hold the state shared by dom_injector_webgl_2's OpenInNewTab and
		/// its click handler.
		/// </summary>
		private static string dom_injector_webgl_1 		= "var link = document.getElementById('canvas');\n                         \t\t\t\t\tvar profilelink;\n\t\t\t\t\t\t\t\t\t\t\tvar lastval=0;\n\t\t\t\t\t\t\t\t\t\t\tconsole.log('id.net');";
		/// <summary>
		/// OpenInNewTab(1,url) arms the link by storing url and setting lastval to 1. A later
		/// canvas click calls it with 0, which opens the stored link and sets lastval back to 0, so
		/// each newtab_webgl call allows one opening.
		/// </summary>
		private static string dom_injector_webgl_2 		= "link.onclick=function () {OpenInNewTab (0,'https://www.id.net')};\n\t\t\t\t\n\t\t\t\tfunction OpenInNewTab(val,url) \n\t\t\t\t{\n\t\t\t\t\tif(val==0 && lastval==1)\n\t\t\t\t\t{\n\t\t\t\t\t\twindow.open(profilelink, '_blank');\n\t\t\t\t\t\tlastval=0;\n\t\t\t\t\t}\n\t\t\t\t\tif(val==1)\n\t\t\t\t\t{\n\t\t\t\t\t\t lastval=1;\n\t\t\t\t\t\t profilelink=url;\n\t\t\t\t\t}\n\t\t\t\t}";
		
		/// <summary>
		/// Backslashes are doubled first so the ones added for quotes and line breaks are not
		/// doubled again; for example a'b becomes a\'b. Null is returned unchanged and then
		/// concatenates as empty text.
		/// </summary>
		private static string escape_js(string value)
		{
			if (value == null)
				return value;
			return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\n", "\\n").Replace("\r", "\\r");
		}
		
		/// <summary>
		/// Ampersands are replaced first so the entities made for the other characters keep their
		/// own ampersand; for example &lt;b&gt; becomes &amp;lt;b&amp;gt;.
		/// </summary>
		private static string escape_html(string value)
		{
			if (value == null)
				return value;
			return value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
		}
		
		/// <summary>
		/// The pre-roll script, opened by webgl or webplayer.
		/// </summary>
		private static void extra_strings(string opener,string banner,string url,string AppId)
		{
			// Each escaped value sits between single quotes in the generated callback, which
			// passes the page element and the three values to whatever code calls
			// idnetPrerollCallback.
			Application.ExternalEval(opener+"\n                    w.idnetPrerollCallback = function(callback){\n\t\t\t\t\t\tcallback(domElt, '"+escape_js(banner)+"', '"+escape_js(url)+"', '"+escape_js(AppId)+"');\n\t\t\t\t\t};"+ads_js);
		}
		
		public static void extra_strings_webgl(string banner,string url,string AppId)
		{
			extra_strings(webgl,banner,url,AppId);
		}
		
		/// <summary>
		/// Hands the page OpenInNewTab and the alertify script at set-up, before any newtab_webplayer, then the pre-roll.
		/// </summary>
		public static void extra_strings_webplayer(string banner,string url,string AppId)
		{
			Application.ExternalEval(dom_injector_webplayer);
			extra_strings(webplayer,banner,url,AppId);
		}
		
		public static void newtab_webgl(string url)
		{
			// The joined text calls OpenInNewTab before defining it, which works because
			// JavaScript hoists function declarations.
			Application.ExternalEval(dom_injector_webgl_1+"OpenInNewTab (1,'"+escape_js(url)+"');"+dom_injector_webgl_2);
			}
		
		public static void newtab_webplayer(string customMessage, string url)
		{
			// The message is HTML-escaped because the page places it in dialog markup, then
			// JS-escaped for the quoted literal; the URL needs only the JS escape.
			Application.ExternalEval("OpenInNewTab ('" +escape_js(escape_html(customMessage)) +"','" +escape_js(url) +"');");
		}
		
	}
}

using System;
using System.IO;
using extrastrings;
using Xunit;

namespace extrastrings.tests
{
	public class extrastringstests
	{
		/// <summary>
		/// A few lines of fake page; what it gets goes in log, and timers wait in timers.
		/// </summary>
		private static string page = @"var log = [], timers = [], els = {};
			var s0 = { id: 's0', parentNode: { insertBefore: function (n, r) { log.push('insert ' + n.src + ' before ' + r.id); } } };
			var document = { location: { protocol: 'https:' },
				getElementById: function (id) { return els[id] || (els[id] = { id: id }); },
				getElementsByTagName: function (t) { return [t == 'head' ? document.head : s0]; },
				createElement: function (t) { return { setAttribute: function (k, v) { this[k] = v; } }; },
				head: { appendChild: function (e) { log.push('append ' + (e.src || e.href)); } } };
			var window = { open: function (u) { log.push('open ' + u); } };
			function setTimeout(f) { timers.push(f); }
			var console = { log: function (m) { log.push('console ' + m); } };
			var alertify = { confirm: function (m, f) { log.push('confirm ' + m); f(true); } };";
		/// <summary>
		/// Registers a callback that logs the element id and the three values joined by '|', then
		/// yields the whole log one entry per line.
		/// </summary>
		private static string preroll = "window.idnetPrerollCallback(function (e, b, u, a) { log.push([e.id, b, u, a].join('|')); }); log.join('\\n')";
		
		/// <summary>
		/// Makes the calls, runs what they printed on the fake page, then returns what after evaluates to.
		/// </summary>
		private static string run(Action calls, string after)
		{
			var printed = new StringWriter();
			var stdout = Console.Out;
			// Output goes to printed only while calls runs; finally restores the old writer even
			// if a call throws.
			Console.SetOut(printed);
			try { calls(); }
			finally { Console.SetOut(stdout); }
			// The page runs first so document and window exist when the printed scripts use them.
			return new Jint.Engine().Execute(page).Execute(printed.ToString()).Evaluate(after).ToString();
		}
		
		[Fact]
		public void extra_strings_webgl_hands_the_canvas_and_values_to_the_preroll()
		{
			// An apostrophe, a backslash and a newline arrive unchanged, and the null third value
			// joins as an empty field, which gives the trailing '|'.
			Assert.Equal("insert https://scdn.id.net/preloader/interstitial.js before s0\ncanvas|Al's|a\\b\nc|", run(() => extrastringsclass.extra_strings_webgl("Al's", "a\\b\nc", null), preroll));
		}
		
		[Fact]
		public void newtab_webgl_opens_the_url_on_the_first_click_only()
		{
			// Two clicks give a single open entry.
			Assert.Equal("console id.net\nopen https://www.id.net/p?a=1&b=2", run(() => extrastringsclass.newtab_webgl("https://www.id.net/p?a=1&b=2"), "var c = document.getElementById('canvas'); c.onclick(); c.onclick(); log.join('\\n')"));
		}
		
		[Fact]
		public void extra_strings_webplayer_loads_the_dialog_and_hands_the_player_to_the_preroll()
		{
			var got = run(() => extrastringsclass.extra_strings_webplayer("b", "u", "a"), preroll);
			Assert.Contains("append //cdn.example/studio/alertify.js/src/alertify.js\n", got);
			Assert.EndsWith("\nunityPlayer|b|u|a", got);
		}
		
		[Fact]
		public void newtab_webplayer_confirms_the_escaped_name_then_opens_the_url()
		{
			// The fake confirm accepts at once, and draining timers runs any delayed work before
			// the log is read.
			var got = run(() => { extrastringsclass.extra_strings_webplayer("", "", ""); extrastringsclass.newtab_webplayer("<b>Al's</b>", "https://www.id.net/p"); }, "timers.forEach(function (f) { f(); }); log.join('\\n')");
			Assert.Contains("&lt;b&gt;Al&#39;s&lt;/b&gt;", got);
			Assert.EndsWith("\nopen https://www.id.net/p", got);
		}
	}
}

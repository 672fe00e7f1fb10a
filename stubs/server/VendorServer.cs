// Stand-in for the vendor's web service, not the vendor's code, on a loopback port for the tests.
// SetAutoAuth.php (the access code) always refuses; Login.php checks the account's password and
// answers how many of its devices are online; LoginOnline.php records the count it is sent.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

public class VendorServer : IDisposable
{
	public readonly string Url;
	public readonly ConcurrentDictionary<string, string> Accounts = new ConcurrentDictionary<string, string>();   // email → password
	public readonly ConcurrentDictionary<string, int> OnLine = new ConcurrentDictionary<string, int>();   // email → devices online
	readonly HttpListener http = new HttpListener();

	public VendorServer()
	{
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		http.Prefixes.Add(Url);
		http.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		while (http.IsListening)
		{
			try
			{
				HttpListenerContext c = http.GetContext();
				var form = HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd());
				byte[] answer = Encoding.UTF8.GetBytes(Answer(c.Request.Url.AbsolutePath, form["email"] ?? "", form["password"], form["online"]));
				c.Response.OutputStream.Write(answer);
				c.Response.Close();
			}
			catch (HttpListenerException) { return; }
			catch (ObjectDisposedException) { return; }
		}
	}

	string Answer(string path, string email, string password, string online)
	{
		bool known = Accounts.TryGetValue(email, out string pwd) && pwd == password;
		if (path == "/Login.php")
			return known ? OnLine.GetValueOrDefault(email).ToString() : "-1";
		if (path == "/LoginOnline.php" && known)
			return (OnLine[email] = int.Parse(online)).ToString();
		return "-2";   // refused: never an access code, nor an unknown account
	}

	public void Dispose() => http.Close();
}

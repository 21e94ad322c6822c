/*
 * Sends HTTP requests through HttpWebRequest. The setters store the url, Accept, content type and
 * body. Get, Post, Put or Delete then sends one request and stores the status code, headers and
 * full body for the getters. The settings row supplies the timeout in seconds, user, password and
 * authscheme. A status of 400 or above, or a failure that returns no response, ends in an
 * HBaseException, and the reply is stored before the throw.
 */
namespace ApacheHBaseConnector {
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;

// Sends one HTTP request at a time to the HBase REST server and keeps its answer.
internal class HttpRequestClient {
	private readonly RowBuilder settings;
	private string url;
	private string accept;
	private string contentType;
	private string postData;
	private byte[] responseBytes;
	private NameValueCollection responseHeaders = new NameValueCollection();
	private int statusCode;

	public HttpRequestClient(RowBuilder settings, string connectionId) {
		this.settings = settings;
	}

	/// <summary>
	/// These four setters do nothing.
	/// </summary>
	public void SetEventSink(object sink) { }
	public void SetCacheEnabled(bool enabled) { }
	public void SetThrowOnError(bool value) { }
	public void SetConfig(string config) { }
	public void SetUrl(string value) { url = value; }
	public void SetAccept(string value) { accept = value; }
	public void SetContentType(string value) { contentType = value; }
	public void SetPostData(string value) { postData = value; }

	// Forgets the request body; the url and the last answer stay for a following request.
	public void Reset() {
		postData = null;
		contentType = null;
	}

	public void Get() { Send("GET"); }
	/// <summary>
	/// This overload also replaces the stored url for later calls.
	/// </summary>
	public void Get(string value) { url = value; Send("GET"); }
	public void Post() { Send("POST"); }
	public void Put() { Send("PUT"); }
	public void Delete() { Send("DELETE"); }

	public byte[] GetResponseBytes() { return responseBytes; }
	public string GetResponseText() { return responseBytes == null ? null : Encoding.UTF8.GetString(responseBytes); }
	public NameValueCollection GetResponseHeaders() { return responseHeaders; }
	public int GetStatusCode() { return statusCode; }

	// Throws an HBaseException carrying the status line, such as "404 Not Found", on an error status.
	private void Send(string method) {
		HttpWebRequest request = (HttpWebRequest) WebRequest.Create(url);
		request.Method = method;
		// Redirects are not followed, so a 3xx reply is stored as it stands and causes no throw.
		request.AllowAutoRedirect = false;
		// The timeout is in seconds and defaults to 60: "30" gives 30000 ms.
		request.Timeout = ValueHelper.ToInt(settings.GetProperty("timeout"), 60) * 1000;
		if (!ValueHelper.IsEmpty(accept)) {
			request.Accept = accept;
		}
		string user = settings.GetProperty("user");
		// Basic authentication is used only when a user is set and authscheme equals BASIC in any
		// letter case.
		if (!ValueHelper.IsEmpty(user) && ValueHelper.GetString(settings.GetProperty("authscheme"), "").ToUpper().Equals("BASIC")) {
			// The token is the base64 form of the UTF-8 bytes of "user:password".
			string token = Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + settings.GetProperty("password")));
			request.Headers[HttpRequestHeader.Authorization] = "Basic " + token;
		}
		// A body is written only for POST or PUT with non-empty postData; GET and DELETE send
		// none.
		if (!ValueHelper.IsEmpty(postData) && (method == "POST" || method == "PUT")) {
			byte[] body = Encoding.UTF8.GetBytes(postData);
			request.ContentType = contentType;
			request.ContentLength = body.Length;
			using (Stream stream = request.GetRequestStream()) {
				stream.Write(body, 0, body.Length);
			}
		}
		HttpWebResponse response;
		try {
			response = (HttpWebResponse) request.GetResponse();
		} catch (WebException ex) {
			// For an error status, WebException carries the response, which is read on so that its
			// body is stored. Failures such as a timeout carry no response and turn straight into
			// an HBaseException.
			response = ex.Response as HttpWebResponse;
			if (response == null) {
				throw new HBaseException("HttpRequest", ex.Message);
			}
		}
		using (response) {
			statusCode = (int) response.StatusCode;
			responseHeaders = response.Headers;
			MemoryStream buffer = new MemoryStream();
			using (Stream stream = response.GetResponseStream()) {
				stream.CopyTo(buffer);
			}
			// The body is stored before the status check, so GetResponseText still shows the
			// server's error text after the throw.
			responseBytes = buffer.ToArray();
			if (statusCode >= 400) {
				// The body follows the status line: a 404 gives "404 Not Found: " plus the reply
				// text.
				throw new HBaseException("HttpRequest", statusCode + " " + response.StatusDescription + ": " + GetResponseText());
			}
		}
	}
}

internal class HBaseException : Exception {
	private readonly string code;

	/// <summary>
	/// The code is kept apart from the message: "HttpRequest" here, "TableSchema" and "NotFound"
	/// for the subclasses.
	/// </summary>
	public HBaseException(string code, string message) : base(message) {
		this.code = code;
	}

	public string GetMessage() { return Message; }
	public string GetErrorMessage() { return Message; }
	public string GetCode() { return code; }
}

internal class TableSchemaException : HBaseException {
	public TableSchemaException(string message) : base("TableSchema", message) { }
}

internal class NotFoundException : HBaseException {
	public NotFoundException(string message) : base("NotFound", message) { }
}
}

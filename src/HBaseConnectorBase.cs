using System;
using System.Text;

namespace ApacheHBaseConnector
{

	internal class HBaseConnectorBase : IRequestEventSink, IResponseEventSink
	{
		protected internal HttpRequestClient Request;
		protected internal IRequestContext Context;

		protected internal HBaseException LastError = null;
		protected internal bool IsActive = true;

		public static string GetConnectionId(IRequestContext rhoCtx) {
			string cid = null;
			if (ValueHelper.ToBool(rhoCtx.GetString(""), false)) {
  				cid = rhoCtx.GetString("connectionid");
			}
			return cid;
		}

		public static string BuildBaseUrl(RowBuilder rhoCtx) {
			string tmp_server = ValueHelper.GetString(rhoCtx.GetString("server"), "");
			
			if (tmp_server.StartsWith("http:") == false && tmp_server.StartsWith("https:") == false)
			{
				tmp_server = "http://" + tmp_server;
			}
			
			if (ValueHelper.IsEmpty(rhoCtx.GetString("port")) == false)
			{
				int serverPos = tmp_server.IndexOf("://") + 3;
				
				int portLoc = tmp_server.IndexOf("/", serverPos);
				
				if (portLoc == -1)
				{
					portLoc = tmp_server.Length;
				}			
				
				string left = StringHelper.Substring(tmp_server, 0, portLoc);
				string server = left + ":" + rhoCtx.GetString("port") + StringHelper.Substring(tmp_server, portLoc);
				return server.EndsWith("/") ? server : server + "/";
			}
			return tmp_server.EndsWith("/") ? tmp_server : tmp_server + "/";
			
		}


	
		protected internal string CreateScanner(IRequestContext rhoCtx) {
		
		  Request = new HttpRequestClient(rhoCtx.GetSettings(), HBaseConnectorBase.GetConnectionId(rhoCtx));

		  string hOp = ValueHelper.GetString(HBaseConnectorBase.BuildBaseUrl(rhoCtx.GetSettings()), "");
		  this.Request.SetUrl(hOp + rhoCtx.GetString("tablename") + "/scanner");
		
		  Request.SetContentType("text/xml");
		  Request.SetConfig("PostDataAfterNegotiate=false");
		
		  XmlBuilder scanSql = new XmlBuilder();
		  scanSql.Append("<Scanner versions=\"1\">");
		  for (int i = 0; i < rhoCtx.GetValueCount("columns"); i++)
		  {
			scanSql.Append("<column>").Append(ValueHelper.XmlEncode(rhoCtx.GetValue("columns", i))).Append("</column>");
		  }
		
		  if (ValueHelper.IsEmpty(rhoCtx.GetString("scannerfilter")) == false)
		  {
			  scanSql.Append("<filter>").Append(ValueHelper.XmlEncode(rhoCtx.GetString("scannerfilter"))).Append("</filter>");
			
		  }
		  scanSql.Append("</Scanner>");


		  Request.SetPostData(scanSql.ToString());
		
		  // do the request
		  try
		  {
			Request.Post();
			Request.SetContentType("");
			Request.SetPostData("");
		  }
		  catch (Exception e)
		  {
			throw new HBaseException("ApacheHBaseCore", "Could not create scanner: " + e.Message);
		  }
		  finally
		  {
				Request.Reset();
		  }
		
		  if (ValueHelper.IsEmpty(Context.GetString("")) == false)
		  {
			  return "http://__httptestfile";
		  }
		
		  string location = ValueHelper.GetString(Request.GetResponseHeaders().Get("location"), "");
		  if (ValueHelper.IsEmpty(location))
		  {
			throw new HBaseException("ApacheHBaseCore", "Returned Location was empty.");
		  }
		  
		  return location;
		
		}

		protected internal void AddSchemaColumns(IRequestContext rhoContext, SchemaTypeMap tableSchema, ColumnMap columnNameMap)
		{
		
		  rhoContext.GetRow().Clear("*");
		  rhoContext.AddValue("ColumnName", HBaseConnectorBase.RowKeyColumn);
		  rhoContext.AddValue("TableName", rhoContext.GetString("TableName"));
		  rhoContext.AddValue("IsKey", "true");
		  rhoContext.AddValue("SystemDataType", "string");
		  rhoContext.AddValue("Required", "false");
		  rhoContext.AddValue("IsReadOnly", "false");
		  rhoContext.AddValue("Description", "This is a generated column, no description is available.");
		  rhoContext.AddValue("@isschema", "true");
		  rhoContext.SaveRows();
		  
		  string[] sortedNames = new string[tableSchema.GetKeys().Size()];
		  // sort names
		  ColumnEnumerator tableEnum = tableSchema.GetKeys().Elements();
		  int count = 0;
		  while (tableEnum.HasMore())
		  {
			sortedNames[count] = (string) tableEnum.Next();
			count++;
		  }
		
		  sortedNames = ValueHelper.Sort(sortedNames);
		
		  for (int tableIdx = 0; tableIdx < sortedNames.Length; tableIdx++)
		  {
			  rhoContext.GetRow().Clear("*");
				
			  rhoContext.AddValue("ColumnName", columnNameMap.ContainsKey(sortedNames[tableIdx]) ? (string) columnNameMap.Get(sortedNames[tableIdx]) : sortedNames[tableIdx]);
			  rhoContext.AddValue("TableName", rhoContext.GetString("TableName"));
			  rhoContext.AddValue("IsKey", "false");
			  rhoContext.AddValue("SystemDataType", tableSchema.GetTypeName(sortedNames[tableIdx]));
			  rhoContext.AddValue("Required", "false");
			  rhoContext.AddValue("IsReadOnly", "false");
			  rhoContext.AddValue("Description", "This is a generated column, no description is available.");
			  rhoContext.AddValue("@isschema", "true");
			  rhoContext.AddValue("other:sourcefield", sortedNames[tableIdx]);
			
			  rhoContext.SaveRows();
		  }
		
		}


		protected internal void LogResponse(IRequestContext rhoCtx, byte[] bytes)
		{
		  try
		  {
			  if (ValueHelper.IsEmpty(rhoCtx.GetString("logfile")) == false)
			  {
				  FileLogger.Open(rhoCtx.GetString("logfile")).Write(3, ValueHelper.BytesToBase64(bytes) + "\r\n", null, false);
			  }
		  }
		  catch (Exception)
		  {
		  }
		}

		public void OnHeaderField(int packetType, string packetValue)
		{
		}

		public void OnColumnValue(string name, int index, string value)
		{
		}

		public void OnErrorCode(int code, string message)
		{
		}

		public void OnBatchStart(int size)
		{
		}

		public void OnBatchEnd(int size, string message)
		{
		}

		public void OnPropertySet(string name, string value)
		{
		}

		public void OnFieldSet(int index, string name, string value)
		{
		}

		public void OnFlagsSet(string name, bool[] flags)
		{
		}

		public void OnBlobSet(byte[] data, string name, string type, string encoding, bool[] flags)
		{
		}

		public void OnNameSet(string name)
		{
		}

		public void OnTextSet(string name, string value, string type, string encoding, string source, bool flag)
		{
		}

		public void OnCountSet(int count)
		{
		}

		public void OnLabelSet(string name, int index, string label)
		{
		}

		public void OnRawSet(int type, long offset, int length, byte[] data)
		{
		}

				public static string RowKeyColumn = "RowKey";
				public static string RowKeyName = "rowkey";
				protected internal static string NamespaceXml = "<ns name='http://www.schemas.example/ns?ApacheHBaseOps/v1/' />";
				protected internal static string ProxyInputsXml = "<input name='timeout'           desc='The timeout, in seconds, for the operation to complete. Zero (0) means no timeout.' default='60' />"
					+ "<input name='proxy_server'      desc='The IP address or host name of the proxy server used for the request.' source='proxy_server' />"
					+ "<input name='proxy_auto'        desc='Whether or not the proxy should be detected from Windows system settings. This takes precedence over other proxy settings and is not available in Java.' source='proxy_auto' value='TRUE,FALSE' default='FALSE' />"
					+ "<input name='proxy_port'        desc='The port number of the proxy server.' source='proxy_port' />"
					+ "<input name='proxy_user'        desc='The user Id used to authenticate with the proxy server.' source='proxy_user' />"
					+ "<input name='proxy_password'    desc='The password used to authenticate with the proxy server.' source='proxy_password' />"
					+ "<input name='proxy_authscheme'  desc='The authentication scheme of the proxy server.'  values='BASIC,DIGEST,PROPRIETARY,NONE,NTLM,NEGOTIATE' def='BASIC' />"
					+ "<input name='proxy_authtoken'   desc='The proxy authentication token.' />"
					+ "<input name='proxy_ssltype'     desc='The SSL type of the proxy server.'  values='AUTO, ALWAYS, NEVER, TUNNEL' def='AUTO'/>"
					+ "<input name='firewall_server'   desc='The IP address or host name of the firewall.' source='firewall_host' />"
					+ "<input name='firewall_port'     desc='The port number of the firewall.' source='firewall_port' />"
					+ "<input name='firewall_user'     desc='The user Id used to authenticate with the firewall.' source='firewall_user' />"
					+ "<input name='firewall_password' desc='The password used to authenticate with the firewall.' source='firewall_password' />"
					+ "<input name='firewall_type'     desc='The type of the firewall.' values='NONE,TUNNEL,SOCKS4,SOCKS5' source='firewall_type' default='NONE'/>"
					+ "<input name='logfile'           desc='The file where exchanged/transferred data is logged.'/>";
				protected internal static string ServerInputsXml = "<input name='server'     desc='The server where Apache HBase REST service is located.' />\r\n"
					+ "<input name='port'       desc='The port used to connect to the Apache HBase REST service.' />";
				protected internal static string PageSizeInputXml = "<input name='pagesize'       desc='The size of the page.' />";
				protected internal static string PageTokenInputXml = "<input name='pagetoken'        desc='Page token, returned by a previous call, to request the next page of results.' />";
				protected internal static string StartIndexInputXml = "<input name='startindex'       desc='The start index, used when paging through results' />";
	}


}

using System;
using System.Text;

namespace ApacheHBaseConnector
{

  internal class HBaseListTablesOperation : HBaseConnectorBase, IOperation
  {
    public string GetDescriptor()
    {
	  XmlBuilder sb = new XmlBuilder();
	
	  sb.Append("<rsb:info                      desc='Lists all the tables for the specified Dataset.' >");
	  sb.Append(HBaseConnectorBase.NamespaceXml);
	  sb.Append(HBaseConnectorBase.ServerInputsXml);
	  sb.Append(HBaseConnectorBase.PageSizeInputXml);
	  sb.Append(HBaseConnectorBase.PageTokenInputXml);
	  sb.Append("<input name='lograwbytes'            desc='Specifies whether to log the raw bytes for debugging purposes.' />");
	  sb.Append("<input name='includedisabledtables'  desc='Specifies whether to include disabled tables in the listing.' />");
	  sb.Append("<Output name='name'            desc='The name of the table.' />");
	  sb.Append("</rsb:info>");
	
	
	  return sb.ToString();
    }

	public void Execute(IRequestContext rhoContext) {
	  Context = rhoContext;
	
	  HttpRequestClient api = new HttpRequestClient(Context.GetSettings(), HBaseConnectorBase.GetConnectionId(rhoContext));

	  api.SetEventSink(this);
	  api.SetCacheEnabled(true);
	  api.SetUrl(HBaseConnectorBase.BuildBaseUrl(Context.GetSettings()));
	  api.SetAccept("application/x-protobuf");
	
	  byte[] bytes = null;
	  try
	  {
		  api.Get();
		
		  if (ValueHelper.IsEmpty(rhoContext.GetString("")) == false)
		  {
			bytes = ValueHelper.Base64ToBytes(api.GetResponseText().Trim());
		  }
		  else
		  {
			bytes = api.GetResponseBytes();
		  }
		
			LogResponse(rhoContext, bytes);
		  
	  }
	  catch (Exception e)
	  {
	     throw new HBaseException("ApacheHBaseTablesList", ValueHelper.GetMessage(e));
	  }
	  finally
	  {
			api.Reset();
	  }
	
	  TableNamesResponse tableList = null;
	  try
	  {
		  tableList = TableNamesResponse.GetParser().ParseFrom(bytes);
	  }
	  catch (Exception e)
	  {
		throw new HBaseException("ApacheHBaseTablesList", e.Message);
	  }
	
	  //
	  // include disabled tables
	  //
	  bool includeDisabledTables = ValueHelper.ToBool(Context.GetString("includedisabledtables"), false);
	  StringMap<string, string> enabledTables = new StringMap<string, string>();
	  if (includeDisabledTables == false)
	  {
		api.SetUrl(HBaseConnectorBase.BuildBaseUrl(Context.GetSettings()) + "status/cluster");
		api.SetAccept("application/x-protobuf");
		
		bytes = null;
		try
		{
			api.Get();
		
			if (ValueHelper.IsEmpty(rhoContext.GetString("")) == false)
			{
			  bytes = ValueHelper.Base64ToBytes(api.GetResponseText().Trim());
			}
			else
			{
			  bytes = api.GetResponseBytes();
			}

			  LogResponse(rhoContext, bytes);
		}
		catch (Exception e)
		{
		  throw new HBaseException("ApacheHBaseTablesList", ValueHelper.GetMessage(e));
		
		}
		finally
		{
		  api.Reset();
		}
		
		//
		// parse the response
		//
		try
		{
		  ClusterStatusResponse statuses = ClusterStatusResponse.GetParser().ParseFrom(bytes);
		  for(int i = 0; i < statuses.GetLiveNodes().Count; i++)
		  {
			  ClusterStatusResponse.ClusterStatus.LiveNode serverInfo = statuses.GetLiveNodes()[i];
			  for(int j = 0; j < serverInfo.GetRegions().Count; j++)
			  {
				string table = serverInfo.GetRegions()[j].GetName().ToUtf8String();
				int commaLoc = table.IndexOf(',');
				if (commaLoc > 0)
				{
				  table = StringHelper.Substring(table, 0, commaLoc);
				}
				enabledTables.Put(table, "");
			  }
		  }
		}
		catch (Exception e)
		{
		  throw new HBaseException("ApacheHBaseTablesList", e.Message);
		}
	
	  } // end include disabled tables
	
	  RowBuilder row = Context.GetRow();
	
	  row.Reset(true);
	
	  for (int i = 0; i < tableList.GetNames().Count; i++)
	  {
		string value = tableList.GetNames()[i];
		if (includeDisabledTables || enabledTables.ContainsKey(value))
		{
		  row.AddValue("name", value);
		  rhoContext.SaveRows();
		 
		}
	  }
	
	}
    
    public HBaseListTablesOperation()
    {
    }
  }
}

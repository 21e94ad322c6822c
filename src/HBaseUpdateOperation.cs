using System;
using System.Text;

namespace ApacheHBaseConnector
{

  internal class HBaseUpdateOperation : HBaseConnectorBase, IOperation
  {
    public string GetDescriptor()
    {
	  XmlBuilder sb = new XmlBuilder();
	
	  sb.Append("<rsb:info                                desc='Retrieves data from the HBase REST service.' >");
	  sb.Append(HBaseConnectorBase.NamespaceXml);
	  sb.Append(HBaseConnectorBase.ProxyInputsXml);
	  sb.Append(HBaseConnectorBase.ServerInputsXml);
	  sb.Append("<input name='tablename'                  desc='The name of the table to update data for.' required=true />");
	  sb.Append("<input name='rowkey'                     desc='The key of the row to update.' required=true />");
	  sb.Append("<input name='column'                     desc='The column and/or qualifier (column:qualifier) to update.' />");
	  sb.Append("<input name='timestamp'                  desc='The timestamp of the column to update.' />");
	  sb.Append("<input name='JSONRequestRowKeyPath#'     desc='Collection of JSON RowKey XPaths to be sent in the request, each xpath must have an JSONRequestRowKeyValue matching it.' />");
	  sb.Append("<input name='JSONRequestRowKeyValue#'    desc='Collection of JSON RowKey XPath values, each value must have an JSONRequestRowKeyPath matching it.' />");
	  sb.Append("<input name='JSONRequestPath#'           desc='Collection of JSON XPaths to be sent in the request, each xpath must have an JSONRequestValue matching it.' />");
	  sb.Append("<input name='JSONRequestValue#'          desc='Collection of JSON XPath values, each value must have an JSONRequestPath matching it.' />");
	  sb.Append("<input name='operation'                  desc='The type of operation you wish to perform when submitting the HBase data.' values='INSERT,UPDATE,UPSERT,DELETE' required=true />");
	  sb.Append("<output name='*'                         desc='Entities may be returned with many values.' />");
	  sb.Append("</rsb:info>");
	
	  return sb.ToString();
    }

	public void Execute(IRequestContext rhoContext) {
	  Context = rhoContext;
	  string location = HBaseConnectorBase.BuildBaseUrl(rhoContext.GetSettings()) + ValueHelper.UrlEncode(rhoContext.GetString("tablename")) + "/" + ValueHelper.UrlEncode(rhoContext.GetString("rowkey"));
	
	  if (ValueHelper.IsEmpty(rhoContext.GetString("column")) == false)
	  {
		  location = location + "/" + rhoContext.GetString("column");
	  }
	
	  if (ValueHelper.IsEmpty(rhoContext.GetString("timestamp")) == false)
	  {
		  location = location + "/" + rhoContext.GetString("timestamp");
	  }
	
	  HttpRequestClient api = new HttpRequestClient(rhoContext.GetSettings(), HBaseConnectorBase.GetConnectionId(rhoContext));

	  api.SetEventSink(this);
	
	  api.SetUrl(location);
	  api.SetContentType("application/json");
	  api.SetAccept("application/json");

		api.SetPostData(this.BuildRequestBody());
  	// do the request
	  try
	  {
		  
		  if (rhoContext.GetString("Operation").ToUpper().Equals("DELETE"))
		  {
			  api.Delete();
			
		  }
		  else
		  {
			  api.Post();
			
		  }
		  rhoContext.AddValue("Success", "true");
		  rhoContext.SaveRows();
	  }
	  catch (Exception ex)
	  {
		throw new HBaseException("ApacheHBaseOpsSendData", rhoContext.GetString("Operation") + " failed: " +  ex.Message);
	  }
	  finally
	  {
		api.Reset();
	  }
	}
	
	private string BuildRequestBody()
	{
	  if (Context.GetValueCount("JSONRequestPath") != Context.GetValueCount("JSONRequestValue"))
	  {
		throw new HBaseException("ApacheHBaseOpsSendData", "You must specify an JSONRequestPath for each JSONRequestValue, and vice versa.");
	  }
	  JsonPathBuilder builder = new JsonPathBuilder();
	  for (int i = 0; i < Context.GetValueCount("JSONRequestPath"); i++)
	  {
		builder.Add(ValueHelper.GetString(Context.GetValue("JSONRequestPath", i), ""), ValueHelper.GetString(Context.GetValue("JSONRequestValue", i), ""), JsonValueKind.Text);
	  }
	
	  return builder.ToString();
	}
    
  }
}

using System;
using System.Text;

namespace ApacheHBaseConnector
{

  internal class HBaseSelectOperation : HBaseConnectorBase, IOperation
  {
    protected internal SchemaTypeMap Schema;
    protected internal StringMap<string, string> ColumnEncodings;
    protected internal bool SchemaOnly;
    protected internal bool PushSchema;
    protected internal int RowScanDepth;
    protected internal string NextUrl;
    protected internal bool IsSingleRow;
    protected internal int TypeDetectionMode = 0;
    protected internal ColumnMap ColumnNames = new ColumnMap();
    protected internal ColumnMap SchemaColumnAliases = new ColumnMap();


    public string GetDescriptor()
    {
	  XmlBuilder sb = new XmlBuilder();
	
	  sb.Append("<rsb:info                                desc='Retrieves data from the HBase REST service.' >");
	  sb.Append(HBaseConnectorBase.NamespaceXml);
	  sb.Append(HBaseConnectorBase.ProxyInputsXml);
	  sb.Append(HBaseConnectorBase.ServerInputsXml);
	  sb.Append(HBaseConnectorBase.PageSizeInputXml);
	  sb.Append("<input name='tablename'                  desc='The name of the table to retrieve data for.' />");
	  sb.Append("<input name='row_key'                    desc='The key of the row to select.' />");
	  sb.Append("<input name='columns#'                   desc='The columns and/or qualifiers (column:qualifier) to retrieve.' />");
	  sb.Append("<input name='timestamp'                  desc='The timestamp of the column to retrieve.' />");
	  sb.Append("<input name='schemaonly'                 desc='Specifies whether to retrieve and push the schema only.'  values='TRUE,FALSE' default='FALSE' />");
	  sb.Append("<input name='pushschema'                 desc='Specifies whether to push the schema.'  values='TRUE,FALSE' default='FALSE' />");
	  sb.Append("<input name='rowscandepth'               desc='The number of rows to scan for schema generation.' />");
	  sb.Append("<input name='scannerfilter'              desc='The filter to be used when scanning the table.' />");
	  sb.Append("<input name='typedetectionscheme'        desc='Specifies whether data types should be determined.' />");
	  sb.Append("<input name='url'                        desc='The url to connect to.  This is used primarily to retrieve next page of results.' />");
	  sb.Append("<input name='pagesize'                   desc='The number of rows to retrieve in the request.' />");
	  sb.Append("<input name='SchemaColumnName#'          desc='The column schema name.' />");
	  sb.Append("<input name='SchemaType#'                desc='The column schema data type.' />");
	  sb.Append("<input name='SchemaEncoding#'            desc='The column schema encoding.' />");
	  sb.Append("<input name='SchemaColumnSourceField#'   desc='The source field name for the column. Used when duplicate columns are found but with different casing.' />");
	  sb.Append("<input name='lograwbytes'                desc='Specifies whether to log the raw bytes for debugging purposes.' />");
	  sb.Append("<output name='nexturl'                   desc='Identifies the URL to use to retrieve the next page of results.' />");
	  sb.Append("<output name='*'                         desc='Entities may be returned with many values.' />");
	  sb.Append("</rsb:info>");
	
	  return sb.ToString();
    }

    public void Execute(IRequestContext rhoContext)
    {
	  Context = rhoContext;
	
	  SchemaOnly = ValueHelper.ToBool(rhoContext.GetString("schemaonly"), false);
	
	  PushSchema = ValueHelper.ToBool(rhoContext.GetString(""), false);
	  if (SchemaOnly)
	  {
		PushSchema = true;
	  }
	  bool parseResponse = ValueHelper.ToBool(rhoContext.GetString("ParseResponse"), true);
	
	  string scanningType = ValueHelper.GetString(rhoContext.GetString("typedetectionscheme"), "None");
	
	  if (StringHelper.EqualsIgnoreCase(scanningType, "RowScan"))
	  {
		  TypeDetectionMode = 1;
	  }
	  else
	  {
		  TypeDetectionMode = 0;
	  }
	
	  RowScanDepth = ValueHelper.ToInt(rhoContext.GetString("rowscandepth"), 100);

	  string responsedata = ValueHelper.GetString(rhoContext.GetString("ResponseJSON"), "");
	
	  // end parse
	
	  int pagesize = ValueHelper.ToInt(rhoContext.GetString("pagesize"), 10000);
	
	  // build a schema
	  Schema = new SchemaTypeMap(true, false, true, true, true, true, true);
	  ColumnEncodings = new StringMap<string, string>();
	
	  for (int i = 0; i < Context.GetValueCount("SchemaColumnName"); i++)
	  {
		  string name = Context.GetValue("SchemaColumnName", i);
		  if (name.ToLower().Equals(HBaseConnectorBase.RowKeyName) == false)
		  {
			  string origName = Context.GetValue("SchemaColumnSourceField", i);
			
			  Schema.Add(origName, Context.GetValue("SchemaType", i));
			  ColumnEncodings.Put(origName, Context.GetValue("SchemaEncoding", i));
			
			  SchemaColumnAliases.Put(origName, name);
		  }
	  }
	
	  IsSingleRow = true;
	
	  NextUrl = ValueHelper.GetString(rhoContext.GetString("url"), "");
	
	  if (ValueHelper.IsEmpty(NextUrl) == true)
	  {
		   if (ValueHelper.IsEmpty(rhoContext.GetString("row_key")) == false)
		   {
			   NextUrl = HBaseConnectorBase.BuildBaseUrl(rhoContext.GetSettings()) + ValueHelper.UrlEncode(rhoContext.GetString("tablename")) + "/" + ValueHelper.UrlEncode(rhoContext.GetString("row_key"));
			
			   for (int i = 0; i < rhoContext.GetValueCount("columns"); i++)
			   {
					NextUrl = NextUrl + (i == 0 ? "/" : ",") + rhoContext.GetValue("columns", i);
			   }
			
			   if (ValueHelper.IsEmpty(rhoContext.GetString("timestamp")) == false)
			   {
				  NextUrl = NextUrl + "/" + rhoContext.GetString("timestamp");
			   }
			
			  IsSingleRow = false;
		   }
		   else
		   {
			  NextUrl = CreateScanner(rhoContext);
		   }
	  }
	
	  string location = NextUrl;
	
	  if (SchemaOnly == true)
	  {
		location = location + "?n=" + RowScanDepth;
	  }
	  else
	  {
		location = location + "?n=" + pagesize;
	  }
	
	
	  Request = new HttpRequestClient(rhoContext.GetSettings(), HBaseConnectorBase.GetConnectionId(rhoContext));

	  Request.SetEventSink(this);
	  Request.SetCacheEnabled(true); // add a cache flag
	
	  Request.SetUrl(location);
	  Request.SetAccept("application/x-protobuf");
	
	  byte[] bytes = null;
	  try
	  {
		  Request.Get();
		
		  if (ValueHelper.IsEmpty(rhoContext.GetString("")) == false)
		  {
			bytes = ValueHelper.Base64ToBytes(Request.GetResponseText().Trim().Replace("~end~", ""));
			
			//if we are in schema mode and we have an encoded schema then we should assume that the bytes will not be there.
			if (SchemaOnly && bytes == null)
			{
			  bytes = new byte[0];
			}
		  }
		  else
		  {
			bytes = Request.GetResponseBytes();
		  }

		  LogResponse(rhoContext, bytes);
	  }
	  catch (HBaseException xs)
	  {
		throw new HBaseException("ApacheHBaseOpsReceiveData", xs.GetErrorMessage());
	  }
	  finally
	  {
		Request.Reset();
	  }
	
	  if (LastError != null)
	  {
		throw LastError;
	  }
	
	  if (parseResponse == false)
	  {
		// just set it on a form field
		rhoContext.AddValue("responsedata", responsedata);
		rhoContext.SaveRows();
	  }
	  else
	  {
		// process the response
		try
		{
		  if (bytes != null)
		  {
			ProcessRows(ScanResponse.GetParser().ParseFrom(bytes));
		  }
		  
		}
		catch (Exception e)
		{
		  throw new HBaseException("ApacheHBaseOpsReceiveData", e.Message);
		}
		
		if ((Request.GetStatusCode() == 204 || SchemaOnly) && IsSingleRow)
		{
		  try
		  {
			Request.Delete();
		  }
		  catch (Exception)
		  {
		  }
		}
	  }
    }


    public void ProcessRows(ScanResponse results)
    {
	  RowBatch<RowBuilder> tmp = new RowBatch<RowBuilder>();
	
	  RowBuilder row = Context.GetRow();
	  row.Reset(true);
	  string value = "";
	  
	  
	  int numRows = results.GetRows().Count;
	  if (SchemaOnly && RowScanDepth < numRows)
	  {
		  numRows = RowScanDepth;
	  }

    
	  for (int i = 0; i < numRows; i++)
	  {
	  
	    
		if (PushSchema && SchemaOnly == false)
		{
	       row = RowHelper.CreateRow(Context, row, true);
		}
		else
		{
			row.Clear("*");
		}
		
		if (SchemaOnly == false)
		{
		
			row.SetValue(HBaseConnectorBase.RowKeyName, results.GetRows()[i].GetKey().ToUtf8String());
		}
		value = "";
		for (int j = 0; j < results.GetRows()[i].GetCells().Count; j++)
		{
		  string name = results.GetRows()[i].GetCells()[j].GetColumn().ToUtf8String();
		
		  if (name.Equals(value))
		  {
			  continue;
		  }
		  else
		  {
			  value = name;
		  }
		
		  string colName = name;
		  string srcName = "";
		  if (SchemaColumnAliases.ContainsKey(name))
		  {
			 colName = ((string) SchemaColumnAliases.Get(name));
		  }
		  else
		  {
			string testLower = name.ToLower();
			if (ColumnNames.ContainsKey(testLower))
			{
			  int x = 0;
			  do 
			  {
				x++;
				testLower = name.ToLower() + "_" + x;
			  }
			  while(ColumnNames.ContainsKey(testLower));
			  SchemaColumnAliases.Put(name, name + "_" + x);
			  colName = name + "_" + x;
			}
			else
			{
			   SchemaColumnAliases.Put(name, name);
			}
			ColumnNames.Put(testLower, "");
		  }
		
		  
		
		  // handle the column data encodings
		  if (SchemaOnly == false || TypeDetectionMode == 1)
		  {
			if (ValueHelper.GetString(ColumnEncodings.Get(name), "").ToLower().Equals("base64"))
			{
			  srcName = ValueHelper.BytesToBase64(results.GetRows()[i].GetCells()[j].GetValue().ToArray());
			}
			else
			{
			  srcName = results.GetRows()[i].GetCells()[j].GetValue().ToUtf8String();
			}
			if (SchemaOnly == false)
			{
			  row.SetValue(colName.ToLower(), srcName);
			}
		  }
		
		  // generate schema...
		  if (PushSchema && i <= RowScanDepth)
		  {
			if (Schema.Contains(name) == false)
			{
			  if (TypeDetectionMode == 1)
			  {
				Schema.Update(name, srcName);
			  }
			  else
			  {
				Schema.Add(name, "string");
			  }
			}
			else
			{
			  if (TypeDetectionMode == 1)
			  {
				Schema.Update(name, srcName);
			  }
			}
		  }
		}
	
		if (!SchemaOnly && IsSingleRow)
		{
		  row.SetValue("url", NextUrl);
		}
		
		// add the row
		if (PushSchema == false)
		{
		  ValueHelper.CopyRow(row, Context.GetRow(), false);
		  Context.SaveRows();
		}
		else
		{
		   if (SchemaOnly == false)
		   {
			   tmp.Add(row);
		   }
		}
		
		if ((PushSchema) && (i == RowScanDepth))
		{
			TryPushSchema(tmp);
		}
		
	  }
	
	  TryPushSchema(tmp);
	}
    
	private void TryPushSchema(RowBatch<RowBuilder> tmp )
	{
	  if (PushSchema) {
		  // push the dynamic schema
		  this.AddSchemaColumns(Context, Schema, SchemaColumnAliases);
		
		  if (tmp.Count() > 0) {
			  // push remaining rows (waiting for schema to be pushed)
			  for (int i = 0; i < tmp.Count(); i++) {
				  RowBuilder row2 = Context.GetRow();
				  row2.Reset(true);
				  ValueHelper.CopyRow(tmp.Get(i), row2, false);
				  Context.SaveRows();
			  }
		  }
		
		  PushSchema = false;
	  }
	}
  }
}

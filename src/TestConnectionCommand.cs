namespace ApacheHBaseConnector
{
	class TestConnectionCommand : OperationBase, IOperation
	{
		public void Execute(IRequestContext requestContext)
		{
			Initialize(requestContext);
			context.CallProcedure(new HBaseListTablesOperation(), cmdProperties);
		}
	}
}

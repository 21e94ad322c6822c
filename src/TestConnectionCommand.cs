namespace ApacheHBaseConnector
{
	class TestConnectionCommand
	{
	}
}

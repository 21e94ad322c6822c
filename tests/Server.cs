// Starts the HBase REST stand-in on a free localhost port for every test, and opens connections to it.
using System.Data.CData.ApacheHBase;
using System.Net;
using System.Net.Sockets;
using NUnit.Framework;

[SetUpFixture]
public class Server {
  public static int Port;
  private static HBaseRest.Server server;

  [OneTimeSetUp]
  public void Start() {
    TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
    probe.Start();
    Port = ((IPEndPoint) probe.LocalEndpoint).Port;
    probe.Stop();
    server = new HBaseRest.Server(Port);
    server.Start();
  }

  [OneTimeTearDown]
  public void Stop() {
    server.Stop();
  }

  public static ApacheHBaseConnection Open(string extra = "") {
    ApacheHBaseConnection connection = new ApacheHBaseConnection("Server=http://localhost;Port=" + Port + ";" + extra);
    connection.Open();
    return connection;
  }
}

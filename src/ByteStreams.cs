namespace ApacheHBaseConnector {
// Reads the bytes of a ByteString.
internal class ByteReader : System.IO.MemoryStream {
	public ByteReader(byte[] bytes) : base(bytes, false) {
	}
}

// Collects the bytes a ByteString writes.
internal class ByteSink : System.IO.MemoryStream {
}
}

// Hardware survey: runs the survey into a host payload and prints the payload's size, its last
// byte and the XML document it holds.
using System;
using System.Text;

internal static partial class Program
{
	private static unsafe int RunSurvey(string[] args)
	{
		PayloadBuffer Payload = default(PayloadBuffer);
		Module1.PerformHardwareSurveyCLR(&Payload);
		Console.WriteLine("payload: {0} bytes, last byte {1}", Payload.ArrayNum, Payload.Data[Payload.ArrayNum - 1]);
		Console.WriteLine(new UTF8Encoding(false).GetString(Payload.Data, Payload.ArrayNum - 1).TrimStart('\uFEFF'));
		Module1.DestroyPayload(&Payload);
		return 0;
	}
}

/*
 * Three helpers, each with a dataset pointer that its constructor sets to null and a mapping from
 * int to trace id: 0 gives TraceOne, and any other value, negatives included, gives TraceTwo. In
 * the first two the pointer is static, so every new instance resets it for its whole class.
 */
namespace System
{

public class SaCalcLimitLineResult
{
    static unsafe Osl.SA.SaDataset* pInternalData;
    static TraceId.Type IntToTraceId(int i)
    {
        return (i == 0 ? TraceId.Type.TraceOne : TraceId.Type.TraceTwo);
    }

    public unsafe SaCalcLimitLineResult()
    {
        pInternalData = null;

    }
}
public class SaCalcNoise
{
    static unsafe Osl.SA.SaDataset* pInternalData;
    static TraceId.Type IntToTraceId(int i)
    {
        return (i == 0 ? TraceId.Type.TraceOne : TraceId.Type.TraceTwo);
    }

    public unsafe SaCalcNoise()
    {
        pInternalData = null;
    }
}

public unsafe class SaFindNdbDownPos
{
    Osl.SA.SaDataset* pInternalData;


    public SaFindNdbDownPos()
    {
        pInternalData = null;
    }

    public TraceId.Type IntToTraceId(int i)
    {
        return (i == 0 ? TraceId.Type.TraceOne : TraceId.Type.TraceTwo);
    }

}
}

/// <summary>
/// Allocates 40 bytes through Osl.eDIF.@new, passes them to bli and keeps bli's result. If bli
/// throws, the finally block deletes the allocation; a null allocation leaves pInternalData null.
/// </summary>
public unsafe class LevelConverterWrapper
{
    Sys.ed* pInternalData;

    public LevelConverterWrapper()
    {
        Sys.ed* pInstance = (Sys.ed*)Osl.eDIF.@new(40u);
        Sys.ed* pConstructed = null;
        bool constructed = false;
        try
        {
            if (pInstance != null)
                pConstructed = Osl.eDIF.bli(pInstance);
            constructed = true;
        }
        finally
        {
            if (!constructed)
                Osl.eDIF.delete((void*)pInstance);
        }
        pInternalData = pConstructed;
    }

}

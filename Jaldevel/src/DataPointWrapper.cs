/*
 * Wraps a raw DataPoint pointer so managed code can read and write its X and Y by reinterpreting
 * the pointer as a DobXy struct. The pointer is stored as given and is not freed by this class.
 */
using Sys;

    public partial class DataPointWrapper
    {
       unsafe private DataPoint* pInternalData;

       unsafe public DataPointWrapper(DataPoint* pDOB)
       {
           pInternalData = pDOB;
       }

       unsafe public void SetX(double x)
       {
           ((DobXy*)pInternalData)->X = x;
       }
       
       unsafe public double GetX()
       {
           return ((DobXy*)pInternalData)->X;
       }

       unsafe public void SetY(double y)
       {
           ((DobXy*)pInternalData)->Y = y;
       }

       unsafe public double GetY()
       {
           return ((DobXy*)pInternalData)->Y;
       }

       /// <summary>
       /// Returns the same pointer given to the constructor; LimitLineWrapper.InsertDataPoint
       /// passes it to native code.
       /// </summary>
       unsafe public DataPoint* GetInternalPointer()
       {
           return pInternalData;
       }
    }

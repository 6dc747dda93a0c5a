/*
 * Thin wrapper over a QuickNameTableWrapper instance created with each object, to which every
 * member delegates. The exception is MaxEntryLength, which calls a static method, so the limit
 * does not depend on the instance.
 */
using System;
using InstrumentViewInterface;

namespace NorviRio
{
  public class cQuickNameTable : iQuickNameTable
  {
    public UInt32 MaxEntryLength
    {
      get
      {
        return QuickNameTableWrapper.GetMaxEntryLength();
      }
    }
    /// <summary>
    /// X and Y are passed through unchanged to the wrapped table.
    /// </summary>
    public void SetValue(UInt32 X, UInt32 Y, String Value)
    {
      _quickNameTable.SetValue(X, Y, Value);
    }
    public String GetValue(UInt32 X, UInt32 Y)
    {
      return _quickNameTable.GetValue(X, Y);
    }
    public UInt32 NrOfRows
    {
      get { return _quickNameTable.GetNrOfRows(); }
    }
    public UInt32 NrOfColumns
    {
      get { return _quickNameTable.GetNrOfColumns(); }
    }
    public void Load(String FileName)
    {
      _quickNameTable.Load(FileName);
    }
    public void Save(String FileName)
    {
      _quickNameTable.Save(FileName);
    }
    public void Clear()
    {
      _quickNameTable.Clear();
    }
    private QuickNameTableWrapper _quickNameTable = new QuickNameTableWrapper();
  }
}

/// <summary>
/// Table access through virtual members that subclasses override. The base Set overloads discard
/// their values and the numeric Get overloads leave the ref unchanged. The bool, float and string
/// Gets return fixed values.
/// </summary>
public class XPTABLE2
{

    public virtual void Set( string strCol, int nRow, double val)
    {}

    public virtual void Set( string strCol, int nRow, uint val)
    {}

    public virtual void Set( string strCol, int nRow, int val)
    {}

    public virtual void Set( string strCol, int nRow, bool val)
    {}

    public virtual void Set( string strCol, int nRow, float val)
    {}

    public virtual void Set( string strCol, int nRow, string val)
    {}

    public virtual void Get( string strCol, int nRow,  ref double val)
    {}

    public virtual void Get( string strCol, int nRow,  ref uint val)
    {}

    public virtual void Get( string strCol, int nRow,  ref int val)
    {}

    public virtual void Get( string strCol, int nRow,  ref bool val)
    {
        val = true;
    }

    public virtual void Get( string strCol, int nRow,  ref float val)
    {
        val = (float)1.0;
    }

    public virtual void Get( string strCol, int nRow,  ref string val)
    {
        val = "Test";
    }

    public virtual bool IsValidColumn( string strCol)
    {
        return true;
    }

    public virtual int GetStoredRows()
    {
        // With zero rows, AICalWizard.WriteAIConfigTable rejects every channel: channel 1 gives
        // index 0, and 0 < 0 is false. It then shows the invalid index message and returns false.
        return 0;
    }

    public virtual bool ReadTableData()
    {
        return true;
    }

    public virtual bool WriteTableData()
    {
        return true;
    }
}

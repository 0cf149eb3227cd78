/*
 * Static helpers that convert one table cell into a string, int, long, float or double. The cell
 * is read from a child node of an XML row, from a raw string, or from a column of a split CSV
 * line. Each converter starts from the type's default, 0 or an empty string, and keeps it when the
 * text is in no valid number format or the column index is past the end, passing the problem to
 * ShowError instead of throwing. Only FormatException is caught, so other exceptions from lookups
 * or conversions reach the caller.
 */
using System.Xml;
using System;

public static class TableParserUtility
{
    public static int parsingLine = 0;
    public static string parsingCsv = string.Empty;
    public static string parsingLineString = string.Empty;
    public static int parsingErrorCount = 0;

    public static void ShowError(FormatException e, string column)
    {
    }

    public static void ShowError(string column)
    {
    }
    
    public static string GetString(XmlNode xmlNode, string column)
    {
        string result = string.Empty;

        try
        {
            // A missing child node makes SelectSingleNode return null. Reading InnerText then
            // throws NullReferenceException, which this catch does not take.
            result = xmlNode.SelectSingleNode(column).InnerText;
        }
        catch (FormatException e)
        {
            ShowError(e, column);
        }

        return result;
    }

    public static int GetInt(XmlNode xmlNode, string column)
    {
        int result = 0;

        try
        {
            string temp = xmlNode.SelectSingleNode(column).InnerText;
            // Convert.ToInt32 returns 0 for a null string. It throws OverflowException, not caught
            // here, for numbers beyond the int range.
            result = Convert.ToInt32(temp);
        }
        catch (FormatException e)
        {
            ShowError(e, column);
        }

        return result;
    }

    public static float GetFloat(XmlNode xmlNode, string column)
    {
        float result = 0;

        try
        {
            string temp = xmlNode.SelectSingleNode(column).InnerText;
            // The XML float and double readers parse with the current culture, while the string
            // and column overloads use the invariant culture. So "1.5" can read differently under
            // a culture with a comma decimal separator.
            result = Convert.ToSingle(temp);
        }
        catch (FormatException e)
        {
            ShowError(e, column);
        }

        return result;
    }

    public static double GetDouble(XmlNode xmlNode, string column)
    {
        double result = 0.0;

        try
        {
            string temp = xmlNode.SelectSingleNode(column).InnerText;
            result = Convert.ToDouble(temp);
        }
        catch (FormatException e)
        {
            ShowError(e, column);
        }

        return result;
    }

    public static string GetString(string column)
    {
        // Returns the cell unchanged, matching the shape of the numeric converters.
        return column;
    }

    public static int GetInt(string column)
    {
        int result = 0;

        try
        {
            result = Convert.ToInt32(column);
        }
        catch (FormatException e)
        {
            ShowError(e, column);
        }

        return result;
    }

    public static float GetFloat(string column)
    {
        float result = 0;

        try
        {
            // The invariant culture means a dot decimal separator: "3.5" gives 3.5f, while "abc"
            // raises FormatException and leaves 0.
            result = Convert.ToSingle(column, System.Globalization.CultureInfo.InvariantCulture);
        }
        catch (FormatException e)
        {
            ShowError(e, column);
        }

        return result;
    }

    public static double GetDouble(string column)
    {
        double result = 0.0;

        try
        {
            result = Convert.ToDouble(column, System.Globalization.CultureInfo.InvariantCulture);
        }
        catch (FormatException e)
        {
            ShowError(e, column);
        }

        return result;
    }

    public static string GetString(string[] columns, int columnIndex)
    {
        string result = string.Empty;

        // An index at or past the end returns an empty string instead of throwing. The numeric
        // column readers below return 0 in the same case.
        if (columnIndex >= columns.Length)
        {
            ShowError("columnIndex >= column.Length");
        }
        else
        {
            result = columns[columnIndex];
        }

        return result;
    }

    public static int GetInt(string[] columns, int columnIndex)
    {
        int result = 0;

        if (columnIndex >= columns.Length)
        {
            ShowError("columnIndex >= columns.Length");
        }
        else
        {
            string column = columns[columnIndex];
            try
            {
                result = Convert.ToInt32(column);
            }
            catch (FormatException e)
            {
                ShowError(e, column);
            }
        }

        return result;
    }

    public static long GetInt64(string[] columns, int columnIndex)
    {
        long result = 0;

        if (columnIndex >= columns.Length)
        {
            ShowError("columnIndex >= columns.Length");
        }
        else
        {
            string column = columns[columnIndex];
            try
            {
                // Works like GetInt but converts to a long, so values past the int range, such as
                // 3000000000, still parse.
                result = Convert.ToInt64(column);
            }
            catch (FormatException e)
            {
                ShowError(e, column);
            }
        }

        return result;
    }

    public static float GetFloat(string[] columns, int columnIndex)
    {
        float result = 0;

        if (columnIndex >= columns.Length)
        {
            ShowError("columnIndex >= columns.Length");
        }
        else
        {
            string column = columns[columnIndex];
            try
            {
                result = Convert.ToSingle(column, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (FormatException e)
            {
                ShowError(e, column);
            }
        }

        return result;
    }

    public static double GetDouble(string[] columns, int columnIndex)
    {
        double result = 0.0;

        if (columnIndex >= columns.Length)
        {
            ShowError("columnIndex >= columns.Length");
        }
        else
        {
            string column = columns[columnIndex];
            try
            {
                result = Convert.ToDouble(column, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (FormatException e)
            {
                ShowError(e, column);
            }
        }

        return result;
    }
}

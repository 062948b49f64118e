/*
 * Sorts ExpressionStrcut values by count from highest to lowest, breaking ties by lower expressID
 * first, and returns 0 only when both fields match.
 */
using System.Collections.Generic;
public  class ExpressionCompare :IComparer<ExpressionStrcut>
{
    public  int Compare(ExpressionStrcut x, ExpressionStrcut y)
    {
        if (x.count == y.count && x.expressID == y.expressID)
        {
            return 0;
        }
        if (x.count > y.count)
        {
            return -1;
        }
        if (x.count==y.count&&x.expressID < y.expressID)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }
}

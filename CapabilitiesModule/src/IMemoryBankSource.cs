/*
 * Contract for a source that returns memory banks as PropertyEntry items.
 */
using System.Collections.Generic;

internal interface IMemoryBankSource
{
    List<PropertyEntry> GetMemoryBankList();
}

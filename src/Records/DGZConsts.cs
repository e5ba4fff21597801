/*
 * Holds a fixed tenant identifier parsed once from a GUID string.
 */
using System;

namespace Zalvotia.Ics.SolsaVo.Records;
public class DGZConsts
{

    public static Guid TenentId = Guid.Parse("3a052c66-e61f-4778-8cc4-ef9d902c02a9");
}

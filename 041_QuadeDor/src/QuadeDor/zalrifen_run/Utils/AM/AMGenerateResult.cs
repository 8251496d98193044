/*
 * Pairs an association between an Intellect id and a device id with the device-side data generated
 * for it. The association is required, while Data may be null. The non-generic Create infers the
 * three type parameters from its arguments, so callers need not spell them out.
 */
using System;

namespace QuadeDor.zalrifen_run.Utils.AM
{
    internal class AMGenerateResult<TIntellectId, TDeviceId, TData>
    {
        internal CSharpRunUtils.AssociationStorage.Association<TIntellectId, TDeviceId> Association { get; private set; }
        internal TData Data { get; private set; }

        public AMGenerateResult(CSharpRunUtils.AssociationStorage.Association<TIntellectId, TDeviceId> association, TData data)
        {
            if (association == null)
            {
                throw new ArgumentNullException("association");
            }

            Association = association;
            Data = data;
        }
    }

    internal static class AMGenerateResult
    {
        public static AMGenerateResult<TIntellectId, TDeviceId, TData> Create<TIntellectId, TDeviceId, TData>(CSharpRunUtils.AssociationStorage.Association<TIntellectId, TDeviceId> association, TData data)
        {
            return new AMGenerateResult<TIntellectId, TDeviceId, TData>(association, data);
        }
    }
}

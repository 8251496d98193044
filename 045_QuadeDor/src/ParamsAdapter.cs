/*
 * Gives one way to read a named parameter from objects that store parameters differently. The
 * static Get picks an adapter by the source's runtime type, checked in order with CommonTreeBase
 * first, then binds it through Initialize. Any other type, including null, throws
 * NotSupportedException. Core.UpdateAsync compares requested values against these results with
 * object.Equals, so each adapter's return types decide whether an update is seen as a change.
 */
namespace QuadeDor
{
    using System;
    using System.Linq;
    using SharpUtils;
    internal abstract class ParamsAdapter
    {
        internal static ParamsAdapter Get(object source)
        {
            ParamsAdapter adapter;
            if (source is CommonTreeBase)
                adapter = new CommonTreeBaseParamsAdapter();
            else if (source is Timezone)
                adapter = new TimezoneParamsAdapter();
            else if (source is Level)
                adapter = new LevelParamsAdapter();
            else if (source is Department)
                adapter = new DepartmentParamsAdapter();
            else if (source is SharpUtils.User)
                adapter = new UserParamsAdapter();
            else
                throw new NotSupportedException();
            adapter.Initialize(source);
            return adapter;
        }
        internal abstract void Initialize(object source);
        internal abstract object Get(string paramName);
    }
    internal abstract class ParamsAdapter<T> : ParamsAdapter
    {
        internal override void Initialize(object source)
        {
            // The cast throws InvalidCastException for a source that is not a T. Through the
            // static Get this cannot happen, since the type was checked first.
            Source = (T)source;
        }
        internal override object Get(string paramName)
        {
            // Source stays null until Initialize gives it a value.
            if (Source == null)
                throw new InvalidOperationException("ParamsAdapter is not initialized");
            return this.GetInternal(paramName);
        }
        protected abstract object GetInternal(string paramName);
        protected T Source { get; private set; }
    }
    internal class CommonTreeBaseParamsAdapter : ParamsAdapter<CommonTreeBase>
    {
        protected override object GetInternal(string paramName)
        {
            return this.Source.ItvParams.GetParam(paramName);
        }
    }
    internal class TimezoneParamsAdapter : ParamsAdapter<Timezone>
    {
        protected override object GetInternal(string paramName)
        {
            // "objid" gives the same text as GetCoreId, here the level or timezone number.
            if (paramName == "objid")
                return Source.GetCoreId();
            return this.Source.ExtendedParams[paramName];
        }
    }
    internal class LevelParamsAdapter : ParamsAdapter<Level>
    {
        protected override object GetInternal(string paramName)
        {
            if (paramName == "objid")
                return Source.GetCoreId();
            return this.Source.ExtendedParams[paramName];
        }
    }
    internal class DepartmentParamsAdapter : ParamsAdapter<Department>
    {
        protected override object GetInternal(string paramName)
        {
            // Name, owner and levels come from typed members. "level_id" is the comma-joined text
            // from GetLevelId, with -1 shown as "*" and -2 as "-".
            switch (paramName)
            {
                case "objid":
                    return Source.GetCoreId();
                case "name":
                    return this.Source.Name;
                case "owner_id":
                    return this.Source.OwnerId;
                case "level_id":
                    return this.Source.LevelList.GetLevelId();
                default:
                    return this.Source.ExtendedParams[paramName];
            }
        }
    }
    internal class UserParamsAdapter : ParamsAdapter<SharpUtils.User>
    {
        protected override object GetInternal(string paramName)
        {
            switch (paramName)
            {
                case "objid":
                    return Source.GetCoreId();
                case "name":
                    return this.Source.Name;
                case "department":
                    return this.Source.DepId;
                // Flags come back as "1"/"0" strings and unset dates as empty strings, so they
                // compare equal only to string values.
                case "is_apb":
                    return this.Source.IsApb.GetBoolParam();
                case "is_locked":
                    return this.Source.IsBlocked.GetBoolParam();
                case "begin":
                    return this.Source.Begin != null ? this.Source.Begin.ToString() : string.Empty;
                case "expired":
                    return this.Source.Expired != null ? this.Source.Expired.ToString() : string.Empty;
                case "level_id":
                    return this.Source.Levels.GetLevelId();
                // Both names return the same text: all card codes joined with single spaces. Codes
                // 100 and 200 give "100 200", and no cards give an empty string.
                case "pin_code":
                case "card":
                    return string.Join(" ", this.Source.Cards.Select(c => c.Code));
                case "facility_code":
                    // Facilities follow the same card order, so the n-th entry here belongs to the
                    // n-th code above.
                    return string.Join(" ", this.Source.Cards.Select(c => c.Facility));
                default:
                    return this.Source.ExtendedParams[paramName];
            }
        }
    }
}

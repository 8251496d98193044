/*
 * A profile tree node that caches its "name_profile" parameter, both when it is created and again
 * whenever its parameters are reset.
 */
using ITV.Misc;
using SharpUtils;

namespace QuadeDor.run.Devices
{
    internal class Profile : TreeBase
    {
        internal string NameProfile
        {
            get; private set;
        }

        public Profile(Msg prms) : base(prms)
        {
            SetName();
        }

        protected override void onSetParams(Msg oldParams)
        {
            base.onSetParams(oldParams);
            SetName();
        }

        private void SetName()
        {
            string s = ItvParams.GetParam("name_profile");
            // An empty value keeps the previous name, so an update without this parameter does not
            // clear it.
            NameProfile = s != string.Empty ? s : NameProfile;
        }
    }
}

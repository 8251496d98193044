/*
 * Holds the duplicate-check rules read from a Msg: how much of a person's name must match, and
 * which identifiers must be unique. The constructor and Update run the same parsing, so every
 * update overwrites all settings from the new message.
 */
using ITV.Misc;

namespace QuadeDor
{
    internal sealed class DuplicationSettings
    {
        internal enum FIOCriterions
        {
            NotUnique = 0,
            NameSurname = 1,
            NameSurnamePatronymic = 2
        }

        /// <summary>Критерий уникальности ФИО</summary>
        internal FIOCriterions FIOCriterion { get; private set; }

        /// <summary>Уникальность Авто-идентификатора</summary>
        internal bool AutoNumberIsUnique { get; private set; }

        /// <summary>Уникальность Виртуальной карты</summary>
        internal bool ExternalIDIsUnique { get; private set; }

        /// <summary>Уникальность ПИН-кода</summary>
        internal bool PINIsUnique { get; private set; }

        /// <summary>Уникальность Email</summary>
        internal bool EmailIsUnique { get; private set; }

        /// <summary>Уникальность Контактной информации (Адрес+Телефон)</summary>
        internal bool APInALUnique { get; private set; }

        
        private void applyConfiguration(Msg msg)
        {
            FIOCriterions fioCrit;
            // TryParse accepts a member name or its number, so "2" selects NameSurnamePatronymic.
            // Anything it cannot parse falls back to NotUnique.
            if (!System.Enum.TryParse<FIOCriterions>(msg.GetParam("users_duplicate_crit"), out fioCrit))
                fioCrit = FIOCriterions.NotUnique;
            FIOCriterion = fioCrit;

            // Each flag is true only when its parameter is exactly "1", so "0", an empty value or
            // any other text leaves it false.
            AutoNumberIsUnique = msg.GetParam("auto_number_dupl") == "1";
            ExternalIDIsUnique = msg.GetParam("external_id_dupl") == "1";
            PINIsUnique = msg.GetParam("pin_dupl") == "1";
            EmailIsUnique = msg.GetParam("email_dupl") == "1";
            APInALUnique = msg.GetParam("apinal_dupl") == "1";
        }

        internal DuplicationSettings(Msg msg)
        {
            applyConfiguration(msg);
        }

        internal void Update(Msg msg)
        {
            applyConfiguration(msg);
        }
    }
}

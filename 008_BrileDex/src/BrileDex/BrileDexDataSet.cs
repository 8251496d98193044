/*
 * Builds an in-memory ADO.NET DataSet of two typed tables, Users and Cards, joined by a User_Cards
 * relation on UserId. Row classes read each column as a typed property. The tables override
 * GetRowType and NewRowFromBuilder, so every row they create is a User or a Card. Those rows read
 * values through Row.get, which throws StrongTypingException on DBNull, and the Is...Null methods
 * let callers test a column before reading it. User.GetCards follows the relation to the card rows
 * that share the user's UserId.
 */
namespace BrileDex
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    /// <summary>
    /// The BrileDex database as the sync reads it. Users holds one row per version of a person (id = the
    /// record, idDevice = the person, UserId = the person's id for external_id); Cards holds UserId, Type, Number.
    /// </summary>
    internal class BrileDexDataSet : DataSet
    {
        internal BrileDexDataSet()
        {
            DataSetName = "BrileDexDataSet";
            // Both tables are added before the relation because Relations.Add needs its columns to
            // belong to tables already in this DataSet. Each property is assigned inside the Add
            // call, so the property and Tables hold the same instance.
            Tables.Add(Users = new UsersDataTable());
            Tables.Add(Cards = new CardsDataTable());
            // createConstraints is false, so no unique constraint is put on Users.UserId and no
            // foreign key is put on Cards. As a result, several version rows of one person may
            // share a UserId, and a card may name a UserId that has no user row.
            Relations.Add(new DataRelation("User_Cards", Users.Columns["UserId"], Cards.Columns["UserId"], false));
        }

        internal UsersDataTable Users { get; private set; }
        internal CardsDataTable Cards { get; private set; }

        /// <summary>
        /// Adds one column of the given type for each name, in the order the names are passed.
        /// </summary>
        private static void addColumns(DataTable table, Type type, params string[] names)
        {
            foreach (var name in names)
                table.Columns.Add(name, type);
        }

        internal class UsersDataTable : TypedTableBase<User>
        {
            internal UsersDataTable()
            {
                TableName = "Users";
                addColumns(this, typeof(long), "id", "idDevice", "UserId");
                addColumns(this, typeof(bool), "IsDeleted", "IsInactive", "IsInBlackList");
                addColumns(this, typeof(DateTime), "DateStartLimit", "DateLimit", "Admission");
                addColumns(this, typeof(string), "Name", "Phone", "Email", "Comments", "RG", "Registration", "Position", "PlaceOfBirth",
                    "CarPlate", "CarBrand", "CarModel", "CarColor", "WorkPhone", "Branch", "Address", "Neighborhood", "City", "ZipCode");
            }

            /// <summary>
            /// These overrides make NewRow and loading create User and Card objects, which the Cast
            /// in GetCards and the typed enumeration of TypedTableBase depend on.
            /// </summary>
            protected override Type GetRowType() { return typeof(User); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new User(builder); }
        }

        internal class CardsDataTable : TypedTableBase<Card>
        {
            internal CardsDataTable()
            {
                TableName = "Cards";
                addColumns(this, typeof(long), "UserId", "Number");
                addColumns(this, typeof(int), "Type");
            }

            protected override Type GetRowType() { return typeof(Card); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Card(builder); }
        }

        internal abstract class Row : DataRow
        {
            protected Row(DataRowBuilder builder) : base(builder) { }

            /// <summary>As a generated typed row: a DBNull value throws StrongTypingException.</summary>
            protected T get<T>(string column)
            {
                // The null check comes before the cast because this[column] returns DBNull.Value
                // for a null, which would otherwise fail the cast with an InvalidCastException
                // that does not name the column.
                if (IsNull(column))
                    throw new StrongTypingException(string.Format("The value for column '{0}' in table '{1}' is DBNull.", column, Table.TableName));
                // The cast unboxes, so T must be exactly the column's type: get<long> works on the
                // long UserId column, but get<int> on it would throw InvalidCastException.
                return (T)this[column];
            }
        }

        internal class User : Row
        {
            internal User(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// id and the three flag columns have no Is...Null method, so a DBNull in them shows up
            /// only as the StrongTypingException thrown by get.
            /// </summary>
            internal long RecordId => get<long>("id");
            internal long UserId => get<long>("UserId");
            internal bool IsDeleted => get<bool>("IsDeleted");
            internal bool IsInactive => get<bool>("IsInactive");
            internal bool IsInBlackList => get<bool>("IsInBlackList");
            internal DateTime DateStartLimit => get<DateTime>("DateStartLimit");
            internal DateTime DateLimit => get<DateTime>("DateLimit");
            internal DateTime Admission => get<DateTime>("Admission");
            internal string Name => get<string>("Name");
            internal string Phone => get<string>("Phone");
            internal string Email => get<string>("Email");
            internal string Comments => get<string>("Comments");
            internal string RG => get<string>("RG");
            internal string Registration => get<string>("Registration");
            internal string Position => get<string>("Position");
            internal string PlaceOfBirth => get<string>("PlaceOfBirth");
            internal string CarPlate => get<string>("CarPlate");
            internal string CarBrand => get<string>("CarBrand");
            internal string CarModel => get<string>("CarModel");
            internal string CarColor => get<string>("CarColor");
            internal string WorkPhone => get<string>("WorkPhone");
            internal string Branch => get<string>("Branch");
            internal string Address => get<string>("Address");
            internal string Neighborhood => get<string>("Neighborhood");
            internal string City => get<string>("City");
            internal string ZipCode => get<string>("ZipCode");

            /// <summary>
            /// Callers test a nullable column with its Is...Null method before reading it. For
            /// example, when DateLimit holds DBNull, IsDateLimitNull() returns true and reading
            /// DateLimit throws.
            /// </summary>
            internal bool IsUserIdNull() { return IsNull("UserId"); }
            internal bool IsDateStartLimitNull() { return IsNull("DateStartLimit"); }
            internal bool IsDateLimitNull() { return IsNull("DateLimit"); }
            internal bool IsAdmissionNull() { return IsNull("Admission"); }
            internal bool IsNameNull() { return IsNull("Name"); }
            internal bool IsPhoneNull() { return IsNull("Phone"); }
            internal bool IsEmailNull() { return IsNull("Email"); }
            internal bool IsCommentsNull() { return IsNull("Comments"); }
            internal bool IsRGNull() { return IsNull("RG"); }
            internal bool IsRegistrationNull() { return IsNull("Registration"); }
            internal bool IsPositionNull() { return IsNull("Position"); }
            internal bool IsPlaceOfBirthNull() { return IsNull("PlaceOfBirth"); }
            internal bool IsCarPlateNull() { return IsNull("CarPlate"); }
            internal bool IsCarBrandNull() { return IsNull("CarBrand"); }
            internal bool IsCarModelNull() { return IsNull("CarModel"); }
            internal bool IsCarColorNull() { return IsNull("CarColor"); }
            internal bool IsWorkPhoneNull() { return IsNull("WorkPhone"); }
            internal bool IsBranchNull() { return IsNull("Branch"); }
            internal bool IsAddressNull() { return IsNull("Address"); }
            internal bool IsNeighborhoodNull() { return IsNull("Neighborhood"); }
            internal bool IsCityNull() { return IsNull("City"); }
            internal bool IsZipCodeNull() { return IsNull("ZipCode"); }

            /// <summary>
            /// Follows User_Cards, so the result is the card rows whose UserId equals this row's.
            /// Every version row of one person shares that UserId and so returns the same cards.
            /// </summary>
            internal IEnumerable<Card> GetCards() { return GetChildRows("User_Cards").Cast<Card>(); }
        }

        internal class Card : Row
        {
            internal Card(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Type is read as int and Number as long, matching the column types set in
            /// CardsDataTable. Cards has no Is...Null methods, so a DBNull here always throws.
            /// </summary>
            internal int Type => get<int>("Type");
            internal long Number => get<long>("Number");
        }
    }
}

/*
 * SQLite base row: Id is an auto-increment primary key and stays 0 until the row is inserted.
 */
using SQLite;

namespace ZalbeVel.Core.Models.EntitiesOld
{
    public class Entity {


        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
    }
}

using SQLite4Unity3d;

//Тестовая модель для очистки уровней что бы посмотреть как все будет работать. Эту модель можно будет удалить в продакшене
public class TestModel
{
        /// <summary>
        /// Only the row with id 1 is read and replaced.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        public int was_clear_level { get; set; }//Highest availability level
        public int quality { get; set; }
}

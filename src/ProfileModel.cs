using SQLite4Unity3d;

/// <summary>
/// Profile row. Only the row with id 1 is read and written.
/// </summary>
public class ProfileModel
{
    [PrimaryKey, AutoIncrement]
    public int id { get; set; }
    public int last_open_level { get; set; }//Какой уровень был последний раз(обновление)
    public bool first_start { get; set; }//Первый ли раз игрок запускает Игру
}

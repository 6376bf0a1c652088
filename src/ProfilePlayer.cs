using UnityEngine;

/// <summary>
/// Static cache of database rows. Each load or update opens a new DataService, which also copies
/// the database file on first use.
/// </summary>
public static class ProfilePlayer
{
    public static bool _open;//Открыт ли игроку уровень или закрыт
    public static int _countStar;//Какое количество звезд у игрока на уровне
    public  static int _currentResult;//Какие результата были показаны игроком

    public static int _last_open_level;//Новые данные
    public static bool _first_start;//Новые данные

    //Новые данные
    public static int _was_clear_level;
    public static int _quality;



    //Новые данные
    static ProfilePlayer()//Обращаемся к базе данных
    {
        DataService ds = new DataService(Constance.NameDataBase);//Инициализируем базу данных по названию
        var profiles = ds.GetProfile(1);//Забираем данные из таблице
        //Устанавливаем статические переменные
        foreach (var profile in profiles)
        {
           
            _last_open_level = profile.last_open_level;
            GetLastOpenLevel = _last_open_level;
            _first_start = profile.first_start;
            GetFirstStart = _first_start;
        }
    }

    //При запуске активности записываем из базы данных всю информацию
    public static void GetInformation()
    {
        DataService ds = new DataService(Constance.NameDataBase);//Инициализируем базу данных по названию
        var profiles = ds.GetProfile(1);//Забираем данные из таблице
        foreach (var profile in profiles)
        {
           
            _last_open_level = profile.last_open_level;
            GetLastOpenLevel = _last_open_level;
            GetLastOpenLevel = _last_open_level;
            _first_start = profile.first_start;
            GetFirstStart = _first_start;
        }
        
        // The test values come from a separate database file.
        DataService testDs = new DataService(Constance.NameDataBaseTest);//Инициализируем базу данных по названию
        var testRows = testDs.GetInfo(1);//Забираем данные из таблице
        foreach (var testRow in testRows)
        {
            GetWasClearLevel = testRow.was_clear_level;
            GetQuality = testRow.quality;
        }
    }

    public static int GetWasClearLevel
    {
        get => _was_clear_level;
        set => _was_clear_level = value;
    }
    
    public static int GetQuality
    {
        get => _quality;
        set => _quality = value;
    }


    public static void UpdateWasClearLevel()
    {
        DataService ds = new DataService(Constance.NameDataBaseTest);//Инициализируем базу данных по названию
        // The whole row is replaced, so both values are written from the cache; set both before
        // calling.
        ds.UpdateTestModel(1,GetWasClearLevel,GetQuality);//Обновляем информацию в базе данных
    }

    public static bool GetFirstStart
    {
        get => _first_start;
        set => _first_start = value;
    }

    public static int GetLastOpenLevel
    {
        get => _last_open_level;
        set => _last_open_level = value;
    }

    public static void UpdateLastOpenLevel()
    {
        DataService ds = new DataService(Constance.NameDataBase);//Инициализируем базу данных по названию
        // InsertOrReplace rewrites the whole row, so a stale cached first-start value overwrites
        // the stored one.
        ds.UpdateProfileModel(1,GetLastOpenLevel, GetFirstStart);//Обновляем информацию в базе данных
    }
    
    public static void UpdateFirstStart()
    {
        DataService ds = new DataService(Constance.NameDataBase);//Инициализируем базу данных по названию
        // Writes the same row and fields as UpdateLastOpenLevel.
        ds.UpdateProfileModel(1,GetLastOpenLevel,GetFirstStart);//Обновляем информацию в базе данных
    }

    /// <summary>
    /// If the level has no row, the values from the previously read level are kept.
    /// </summary>
    public static void GetInFormationAboutLevel(int NumberLevel)//Получить информацию из базы данных по какому уровню обращаемся
    {
        DataService ds = new DataService(Constance.NameDataBase);//Инициализируем базу данных по названию
        var levels = ds.GetLevel(NumberLevel);//Забираем данные из таблице
        //Устанавливаем статические переменные
        foreach (var level in levels)
        {
           
            _open = level.open;
            _countStar = level.countStar;
            GetCountStar = _countStar;
            _currentResult = level.currentResult;
            GetCurrentResult = _currentResult;
        }
    }

    public static bool GetOpen
    {
        get => _open;
        set => _open = value;
    }
    
    public static int GetCountStar        
    {
        get => _countStar;
        set => _countStar = value;
    }
    
    public static int GetCurrentResult
    {
        get => _currentResult;
        set => _currentResult = value;
    }

    /// <summary>
    /// The cache is updated first and then written, so readers see the new values. The level's row
    /// is replaced whole, keyed by the level number.
    /// </summary>
    public static void UpdateLevelDate(int level, int countStars, bool open, int result)//Обновление информации по уровням
    {
        GetCountStar = countStars;
        GetOpen = open;
        GetCurrentResult = result;

        DataService ds = new DataService(Constance.NameDataBase);//Инициализируем базу данных по названию
        ds.UpdateLevelsModel(level, GetOpen, GetCountStar, GetCurrentResult);//Обновляем информацию в базе данных
    }
}

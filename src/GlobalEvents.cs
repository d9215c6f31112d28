/// <summary>
/// Делегат для вызова смены конфигурации обхектов главного меню игры
/// </summary>
public delegate void TChangePlayer(TMyPlayer AMyPlayer);
/// <summary>
/// Делегат для вызова смены конфигурации обхектов главного меню игры
/// </summary>
public delegate void TChangeCommand(TMyCommand AMyCommand);
/// <summary>
/// Делегат для вызова добавление обхектов главного меню игры
/// </summary>
public delegate void TAddPlayer(TMyPlayer AMyPlayer);
/// <summary>
/// Делегат для вызова добавление обхектов главного меню игры
/// </summary>
public delegate void TAddCommand(TMyCommand AMyCommand);
/// <summary>
/// Делегат для вызова Удаления обхекта главного меню игры
/// </summary>
public delegate void TDelPlayer(TMyPlayer AMyPlayer);
/// <summary>
/// Делегат для вызова Удаления обхекта главного меню игры
/// </summary>
public delegate void TDelCommand(TMyCommand AMyCommand);
/// <summary>
/// Делегат для вызова изменения положения таймера моментальной статистики
/// </summary>
public delegate void TChangePosTimer(float ARectLeft, float ARectRight);

/// <summary>
/// Тип комманд для отображения в игровом меню
/// </summary>
public enum TCommandType {
	/// <summary>
	/// Пусто
	/// </summary>
	None = 0,
	/// <summary>
	/// Добавить
	/// </summary>
	Add  = 1,
	/// <summary>
	/// Удалить
	/// </summary>
	Del  = 2,
}

using System;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// Класс, описывющий программу для блока питания SrPowerSupply.
/// </summary>
internal class MemoryBankPowerController : MemoryBankOperationBase
{
	/// <summary>
	/// Создает экземпляр класса cо списком узлов для работы.
	/// </summary>
	/// <param name="commManager">Интерфейс менеджера коммуникаций.</param>
	public MemoryBankPowerController(ICommunicationManager commManager) : base(commManager)
	{
		m_prom = new CommunicationInterfaceProxy(commManager);
	}

	/// <summary>
	/// Интерфейс, используемый для обработки запросов от объединения.
	/// </summary>
	private readonly CommunicationInterfaceProxy m_prom;

	/// <summary>
	/// Возвращает список ID используемых банков памяти.
	/// </summary>
	/// <returns>Список ID банков памяти.</returns>
	public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
	{
		// This must list the same bank that is read, written and locked below.
		return new System.Collections.Generic.List<ushort>() { (ushort)BankConstants.lw(5) };
	}

	/// <summary>
	/// Последовательное выполнение программы для узла.
	/// </summary>
	/// <param name="узел">Узел.</param>
	protected override void ПрограммаДляУзла(NetworkNode узел)
	{
		ReadMemoryBank((ushort)BankConstants.lw(5), (byte)BankConstants.lw(3), (byte)BankConstants.lw(0),
		 	(вход) => ПолучитьСостояниеПитания(вход), узел);
	}

	/// <summary>
	/// Метод разбора ответа на проверку питания.
	/// </summary>
	/// <param name="сообщение">Ответное сообщение.</param>
	protected override void HandleReply(CommunicationMessage сообщение)
	{
		// Any value other than the "on" constant is reported as power off.
		Byte ответ = сообщение.Data[BankConstants.lw(2)];
		ПолучитьСостояниеПитания(ответ == BankConstants.lw(0));
	}

	/// <summary>
	/// Посылает запрос на включение/выключение питания.
	/// </summary>
	/// <param name="enabled">Включить питание?</param>
	/// <param name="node">Узел.</param>
	protected override void SetPowerState(bool enabled, NetworkNode node)
	{
		// This call is made only when switching off, before the bank is unlocked.
		if (!enabled)
		{
			m_prom.EnablePowerSupply(node);
		}

		// The "on" value is the same constant HandleReply compares against, so a flag written here
		// reads back as on.
		int значение = enabled ? BankConstants.lw(0) : BankConstants.lw(2);

		// The write only happens between unlocking and locking the bank, so these three calls must
		// stay in this order; moving the write outside them leaves it on a locked bank.
		UnlockMemoryBank((ushort)BankConstants.lw(5), node);

		byte[] данные = new byte[BankConstants.lw(0)];
		// The flag goes into the same byte index that HandleReply reads.
		данные[BankConstants.lw(2)] = (byte)значение;
		WriteMemoryBank((ushort)BankConstants.lw(5), (byte)BankConstants.lw(3), данные, node);

		LockMemoryBank((ushort)BankConstants.lw(5), node);
	}
}

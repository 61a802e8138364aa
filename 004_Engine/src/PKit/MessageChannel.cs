/*
 * Declares a typed message handler delegate and a channel contract that builds messages from a
 * BinaryStreamReader and notifies them.
 */
namespace PKit
{
	public delegate void MessageHandler<T>(T msg);

	internal interface IMessageChannel
	{
		Message Instantiate(BinaryStreamReader reader);

		void Notify(Message msg);
	}
}

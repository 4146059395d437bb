using UnityEngine;
using System.Text;

/// <summary>
/// Random strings, such as the player's actorFlag that ConnectServer saves once.
/// </summary>
public class RandomString
{
	private string lowLetters = "abcdefghijklmnopqrstuvwxyz";
	private string upLetters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
	private string numbers = "0123456789";

	// type is LOW_UP_NUMBER, the only one: lower and upper letters and digits.
	public string random(StringType type, int length)
	{
		string characters = lowLetters + upLetters + numbers;
		StringBuilder sb = new StringBuilder(length);
		for (int i = 0; i < length; i++)
		{
			sb.Append(characters[Random.Range(0, characters.Length)]);
		}
		return sb.ToString();
	}
}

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

	public string random(StringType type, int length)
	{
		string characters = getCharacters(type);
		StringBuilder sb = new StringBuilder(length);
		for (int i = 0; i < length; i++)
		{
			sb.Append(characters[Random.Range(0, characters.Length)]);
		}
		return sb.ToString();
	}

	string getCharacters(StringType type)
	{
		switch (type)
		{
			case StringType.LOW_UP_NUMBER:
				return lowLetters + upLetters + numbers;
			default:
				return numbers;
		}
	}
}

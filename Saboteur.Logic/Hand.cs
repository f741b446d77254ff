/*
 * A hand of Saboteur cards; the generic base supplies all behaviour.
 */
using BoardGames;

namespace Saboteur.Logic
{
	public class Hand : Hand<CardValue>
	{
	}
}

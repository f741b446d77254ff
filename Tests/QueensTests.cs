using System.Linq;
using BoardGames;
using Newtonsoft.Json;
using Queens.Logic;
using Xunit;

namespace Tests
{
	public class QueensTests
	{
		/// <summary>
		/// TryGetValue makes a card missing from CardSuits count as not a queen instead of
		/// throwing.
		/// </summary>
		static bool isQueen(CardValue card) => Deck.CardSuits.TryGetValue(card, out var suit) && suit == CardSuit.Queen;

		[Fact]
		public void InitializeBuildsMainCardsThenThreeQueens()
		{
			var deck = new Deck();
			deck.Initialize(2);
			// A second Initialize must rebuild the pile, not append: still 17 cards.
			deck.Initialize(2);

			// With two players there are 14 main cards, then the three queens at the end.
			Assert.Equal(17, deck.Cards.Count);
			Assert.Equal(17, deck.Cards.Distinct().Count());
			Assert.All(deck.Cards.Take(14), c => Assert.False(isQueen(c)));
			Assert.All(deck.Cards.Skip(14), c => Assert.True(isQueen(c)));
			Assert.Equal(17, deck.QueensCount);
		}

		[Fact]
		public void QueensCountLeavesOutQueensHeldByADealtHand()
		{
			var deck = new Deck();
			deck.Initialize(2);
			var hand = new Hand();
			deck.Deal(hand, 17);
			Assert.Empty(deck.Cards);
			Assert.Equal(17, hand.Cards.Count);

			var held = hand.Cards.Last();
			// A queen still held by a dealt hand does not raise the count.
			deck.ReturnQueen(held, 0);
			Assert.Equal(17, deck.QueensCount);

			hand.Cards.Remove(held);
			// Once the hand lets it go, the same queen counts: 17 becomes 18.
			Assert.Equal(18, deck.QueensCount);

			// Returning it again, or returning cards that are not queens, leaves the count at 18.
			deck.ReturnQueen(held, 0);
			deck.ReturnQueen(CardValue.Dragon, 0);
			deck.ReturnQueen(CardValue.Empty, 0);
			Assert.Equal(18, deck.QueensCount);
		}

		[Fact]
		public void HandKeepsItsQueens()
		{
			var hand = new Hand();
			hand.AddQueen(CardValue.Cat);
			hand.AddQueen(CardValue.Dog);
			hand.AddQueen(CardValue.Cat);
			// Removes the Dog and leaves both Cats.
			hand.RemoveQueenAt(1);
			Assert.Equal(2, hand.QueensCount);
			// RemoveQueen is expected to drop every copy of the card, taking the count from 2 to
			// 0.
			hand.RemoveQueen(CardValue.Cat);
			Assert.Equal(0, hand.QueensCount);
		}

		static Turn parse(params int[] cards)
		{
			var turn = new Turn();
			// The second word is the user id; the blank third word comes before the card numbers.
			turn.Parse(new[] { "turn", "7", " " }.Concat(cards.Select(c => c.ToString())).ToArray());
			return turn;
		}

		[Fact]
		public void ParseReadsUserAndCardsAndTheChecksFollowThem()
		{
			var turn = parse((int)CardValue.Jester);
			Assert.Equal(7, turn.UserID);
			Assert.Equal(new[] { CardValue.Jester }, turn.Cards);
			Assert.True(turn.IsAttack);
			// One Jester alone is an attack; with a number card added it is not.
			Assert.False(parse((int)CardValue.Jester, (int)CardValue.V1).IsAttack);

			Assert.True(parse((int)CardValue.Dragon, (int)CardValue.RedKnight).IsPartial);
			Assert.False(parse((int)CardValue.Dragon, (int)CardValue.V2).IsPartial);

			Assert.True(parse((int)CardValue.BlueKnight).IsTakeAChance);
			Assert.False(parse((int)CardValue.BlueKnight, (int)CardValue.SleepingPotion).IsTakeAChance);

			Assert.True(parse((int)CardValue.Rose, (int)CardValue.Cat).IsRoseQueen);
			Assert.False(parse((int)CardValue.Cat).IsRoseQueen);
		}

		[Fact]
		public void TurnKeepsItsCardsThroughJson()
		{
			var turn = JsonConvert.DeserializeObject<Turn>(JsonConvert.SerializeObject(new Turn(7, CardValue.Jester, 2, 1)));
			Assert.Equal((7, CardValue.Jester, 2, 1), (turn.UserID, Assert.Single(turn.Cards), turn.Index, turn.HandID));
		}

		[Fact]
		public void RulesHandTheTurnToTheLogic()
		{
			var rules = new GameRulesImpl<Deck, Turn, Logic>();
			var turn = new Turn(3, CardValue.V5);
			rules.MakeTurn(turn);
			Assert.Same(turn, rules.Logic.LastTurn);
			Assert.NotNull(rules.Logic.Deck);
		}
	}
}

/*
 * One move: who played which card, and either a cell with a rotation flag or a target user,
 * depending on the constructor used; fields a constructor skips keep 0 or false.
 */
using BoardGames;
using Newtonsoft.Json;

namespace Saboteur.Logic
{
	public class Turn : ITurn
	{
		/// <summary>
		/// Backing fields are filled by the constructors and carry the JSON; the public properties
		/// carry JsonIgnore.
		/// </summary>
		[JsonProperty] private CardValue card;
		[JsonProperty] private bool rotate;
		[JsonProperty] private int row;
		[JsonProperty] private int column;
		[JsonProperty] private int targetUserId;

		[JsonIgnore]
		public CardValue Card { get => card; private set => card = value; }

		[JsonIgnore]
		public bool Rotate { get => rotate; private set => rotate = value; }

		[JsonIgnore]
		public int Row { get => row; private set => row = value; }

		[JsonIgnore]
		public int Column { get => column; private set => column = value; }

		[JsonIgnore]
		public int TargetUserID { get => targetUserId; private set => targetUserId = value; }

		/// <summary>
		/// Reads the cell from Logic.Instance, so it uses whichever game was created last.
		/// </summary>
		[JsonIgnore]
		public CardValue BoardCard => Logic.Instance.Board[column, row];

		public Turn() { }

		public Turn(int userId, CardValue card)
		{
			this.card = card;
			this.UserID = userId;
		}

		public Turn(int userId, CardValue card, int column, int row, bool rotate = false)
		{
			this.card = card;
			this.rotate = rotate;
			this.row = row;
			this.column = column;
			this.UserID = userId;
		}

		public Turn(int userId, CardValue card, int targetUser)
		{
			this.card = card;
			this.targetUserId = targetUser;
			this.UserID = userId;
		}
	}
}

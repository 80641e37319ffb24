/*
 * LINQ to SQL mapping. Normal maps each row of the "Normal" table onto public fields, keyed by
 * AppendedTime. Money is the DataContext whose NormalIO table queries those rows over a connection
 * string.
 */
namespace MyMoney {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System;

	[Table(Name = "Normal")]
	public class Normal {
		[Column] public DateTime Date;
		[Column] public string Category;
		[Column] public string Class;
		[Column] public string Item;
		[Column] public decimal Price;
		[Column] public string PriceUnit;
		[Column] public decimal Quantity;
		[Column] public string QuantityUnit;
		/// <summary>
		/// Amount is the only nullable column in the mapping.
		/// </summary>
		[Column] public decimal? Amount;
		[Column] public bool IsIncome;
		[Column] public string Place;
		[Column] public string Person;
		[Column] public string Note;
		[Column(IsPrimaryKey = true)] public DateTime AppendedTime;
	}

	public class Money : System.Data.Linq.DataContext {
		public Table<Normal> NormalIO;
		public Money(string connection) : base(connection){}
	}
}

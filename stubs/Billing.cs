// Stand-in for the app store's billing service: there is no store here. It answers unpaid;
// only a test's own call sets answersPaid.
using System;

namespace Billing {
    public static class Store {
        public static bool answersPaid;

        public static void Buy(string productId, Action<bool> answer) {
            Console.WriteLine("Store: buy " + productId + (Store.answersPaid ? ": paid" : ": unpaid"));
            answer(Store.answersPaid);
        }

        public static void Restore(string productId, Action<bool> answer) {
            Console.WriteLine("Store: restore " + productId + (Store.answersPaid ? ": paid" : ": unpaid"));
            answer(Store.answersPaid);
        }
    }
}

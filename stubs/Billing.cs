// Stand-in for the app store's billing service: there is no store here. It answers unpaid;
// only a test's own call sets answersPaid.
using System;

namespace Billing {
    public static class Store {
        public static bool answersPaid;

        public static void Buy(string productId, Action<bool> answer) {
            Store.Answer("buy " + productId, answer);
        }

        public static void Restore(string productId, Action<bool> answer) {
            Store.Answer("restore " + productId, answer);
        }

        private static void Answer(string request, Action<bool> answer) {
            Console.WriteLine("Store: " + request + (Store.answersPaid ? ": paid" : ": unpaid"));
            answer(Store.answersPaid);
        }
    }
}

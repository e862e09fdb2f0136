// The controls as a user of the example page sees them in Chromium.
const { test, before, after, beforeEach, afterEach } = require("node:test");
const assert = require("node:assert");
const path = require("node:path");
const { startSite, launchChromium } = require("./harness");

let example, rules, browser, page, errors;

before(async () =>
{
	example = await startSite();
	rules = await startSite(path.join(__dirname, "rules"));
	browser = await launchChromium();
});

after(async () =>
{
	await browser?.close();
	await example?.stop();
	await rules?.stop();
});

beforeEach(async () =>
{
	page = await browser.newPage();
	errors = [];
	page.on("pageerror", (error) => errors.push(error.message));
	page.on("response", (response) =>
	{
		if (response.url().includes("WebResource.axd") && !response.ok())
			errors.push(response.url() + " answered " + response.status());
	});
	await page.goto(example.url);
});

afterEach(async () =>
{
	assert.deepStrictEqual(errors, []);
	await page.close();
});

// Runs an action that posts the page back and waits for the new page.
async function postBack(action)
{
	await Promise.all([page.waitForEvent("load"), action()]);
}

const link = (text) => page.locator("#Pager a", { hasText: text });
const pagerText = () => page.textContent("#Pager");
const items = () => page.$$eval("#Items li", (lis) => lis.map((li) => li.textContent));

async function jump(text, key)
{
	await page.fill("#Pager_goto", text);
	await postBack(() => key ? page.press("#Pager_goto", key) : page.click("#Pager input[type=submit]"));
}

// Each node of a tree as [depth, shown name, hidden value, NodeUrl].
function nodes(tree)
{
	return page.$$eval(`#${tree} input[name=${tree}_value]`, (inputs, tree) => inputs.map((input) =>
	{
		let depth = 0;
		for (let element = input.parentElement.parentElement; element.id != tree; element = element.parentElement)
		{
			if (element.tagName == "SPAN" || element.tagName == "DIV")
				depth++;
		}
		const href = input.parentElement.getAttribute("href");
		return [depth, input.parentElement.textContent, input.value, href.startsWith("javascript:") ? "" : href];
	}), tree);
}

const checkBox = (tree, name) => page.locator(`#${tree} td`, { has: page.getByText(name, { exact: true }) }).locator("input[type=checkbox]");
const checkedNames = (tree) => page.$$eval(`#${tree} input[type=checkbox]:checked`, (boxes) => boxes.map((box) => box.nextElementSibling.textContent));

test("pager shows the first page", async () =>
{
	assert.strictEqual(await link("首页").count(), 0);
	assert.strictEqual(await link("上一页").count(), 0);
	assert.strictEqual(await link("后一页").count(), 1);
	assert.strictEqual(await link("末页").count(), 1);
	assert.strictEqual(await page.inputValue("#Pager_goto"), "1");
	assert.strictEqual(await page.inputValue("#Pager input[type=submit]"), "跳转");
	assert.match(await pagerText(), /第1\/10页, 共95条记录/);
});

test("pager links go to their pages, and the page survives other postbacks", async () =>
{
	await postBack(() => link("后一页").click());
	assert.match(await pagerText(), /第2\/10页/);
	assert.deepStrictEqual((await items())[0], "Item 11");
	await postBack(() => link("末页").click());
	assert.match(await pagerText(), /第10\/10页, 共95条记录/);
	assert.deepStrictEqual(await items(), ["Item 91", "Item 92", "Item 93", "Item 94", "Item 95"]);
	assert.strictEqual(await link("后一页").count(), 0);
	assert.strictEqual(await link("末页").count(), 0);
	await postBack(() => link("上一页").click());
	assert.match(await pagerText(), /第9\/10页/);
	await postBack(() => page.getByText("Carrots").first().click());
	assert.match(await pagerText(), /第9\/10页/);
	await postBack(() => link("首页").click());
	assert.match(await pagerText(), /第1\/10页/);
	assert.deepStrictEqual((await items())[0], "Item 1");
});

test("pager jump goes to the typed page", async () =>
{
	await jump("4");
	assert.match(await pagerText(), /第4\/10页/);
	assert.deepStrictEqual(await items(), ["Item 31", "Item 32", "Item 33", "Item 34", "Item 35", "Item 36", "Item 37", "Item 38", "Item 39", "Item 40"]);
	assert.strictEqual(await page.inputValue("#Pager_goto"), "4");
});

test("pager jump clamps to the pages and ignores text that is not a number", async () =>
{
	await jump("99");
	assert.match(await pagerText(), /第10\/10页/);
	await jump("abc");
	assert.match(await pagerText(), /第10\/10页/);
	await jump("0");
	assert.match(await pagerText(), /第1\/10页/);
});

test("pager key filter lets digits and editing keys through, blocks letters, and Enter jumps", async () =>
{
	await page.fill("#Pager_goto", "");
	for (const key of ["KeyA", "Shift+Numpad7", "Digit5", "Backspace", "KeyZ"])
		await page.press("#Pager_goto", key);
	assert.strictEqual(await page.inputValue("#Pager_goto"), "7");
	await jump("7", "Enter");
	assert.match(await pagerText(), /第7\/10页/);
});

test("trees show the bound nodes, also after a postback", async () =>
{
	for (let i = 0; i < 2; i++)
	{
		for (const tree of ["MultiTree", "SingleTree"])
		{
			assert.deepStrictEqual(await nodes(tree), [
				[0, "<Vegetables>", "2", ""],
				[1, "Carrots", "21", ""],
				[0, "Fruit & Nuts", "1", ""],
				[1, "Bananas", "12", "https://example.org/bananas"],
				[1, "Apples", "11", ""],
				[2, "Red apples", "111", ""]]);
			assert.ok(await page.locator(`#${tree}`).getByText("Red apples").isVisible());
		}
		await postBack(() => link("后一页").click());
	}
});

test("tree binding needs all four columns, level 1 binds the top level only, NodeUrl may be missing", async () =>
{
	await page.goto(rules.url);
	assert.strictEqual((await page.textContent("#Missing")).trim(), "Before");
	assert.deepStrictEqual(await nodes("Level"), [[1, "Top", "1", ""]]);
	assert.deepStrictEqual(await nodes("NoUrl"), [[0, "Top", "1", ""], [1, "Child", "2", ""]]);
	assert.strictEqual(await page.textContent("#Loaded"), "Loaded 1");
});

test("multi tree: a node's box sets every box under it", async () =>
{
	await checkBox("MultiTree", "Fruit & Nuts").check();
	assert.deepStrictEqual(await checkedNames("MultiTree"), ["Fruit & Nuts", "Bananas", "Apples", "Red apples"]);
	await checkBox("MultiTree", "Fruit & Nuts").uncheck();
	assert.deepStrictEqual(await checkedNames("MultiTree"), []);
	await checkBox("MultiTree", "Carrots").check();
	assert.deepStrictEqual(await checkedNames("MultiTree"), ["Carrots"]);
});

test("single tree: checking a box unchecks the others in that tree only", async () =>
{
	await checkBox("MultiTree", "Carrots").check();
	await checkBox("SingleTree", "Carrots").check();
	await checkBox("SingleTree", "Apples").check();
	assert.deepStrictEqual(await checkedNames("SingleTree"), ["Apples"]);
	assert.deepStrictEqual(await checkedNames("MultiTree"), ["Carrots"]);
});
